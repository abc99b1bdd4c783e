// A stand-in on this machine for the Windows shell, shlwapi and display calls the program makes
// (StrCmpLogicalW, shortcut resolution, the file properties dialog, the display refresh rate).
// This machine has no Windows: the natural order compare does its real work, the rest answers
// as Windows does when the call cannot be carried out.
using System;

namespace ModernView
{
    public static class WinAPI
    {
        /// <summary>
        /// Natural order compare: digit runs compare by numeric value, other characters ignore
        /// case. Example: "img2" sorts before "img10". Equal values with more leading zeros sort
        /// first ("a01" before "a1") when nothing else differs.
        /// </summary>
        public static int StrCmpLogicalW(string psz1, string psz2)
        {
            int i = 0, j = 0, zeros = 0;
            while (i < psz1.Length && j < psz2.Length)
            {
                char c1 = psz1[i], c2 = psz2[j];
                bool d1 = char.IsDigit(c1), d2 = char.IsDigit(c2);
                if (d1 && d2)
                {
                    int s1 = i, s2 = j;
                    while (i < psz1.Length && psz1[i] == '0') i++;
                    while (j < psz2.Length && psz2[j] == '0') j++;
                    int n1 = i, n2 = j;
                    while (i < psz1.Length && char.IsDigit(psz1[i])) i++;
                    while (j < psz2.Length && char.IsDigit(psz2[j])) j++;
                    // Without leading zeros the longer run is the larger value; equal lengths
                    // compare digit by digit.
                    if (i - n1 != j - n2)
                        return i - n1 < j - n2 ? -1 : 1;
                    int r = string.CompareOrdinal(psz1, n1, psz2, n2, i - n1);
                    if (r != 0)
                        return r < 0 ? -1 : 1;
                    if (zeros == 0 && n1 - s1 != n2 - s2)
                        zeros = n1 - s1 > n2 - s2 ? -1 : 1;
                }
                else if (d1 != d2)
                    // Symbols sort before digits and digits before letters: "a.jpg" before "a1.jpg".
                    return char.IsLetter(d1 ? c2 : c1) == d1 ? -1 : 1;
                else
                {
                    int r = char.ToLowerInvariant(c1).CompareTo(char.ToLowerInvariant(c2));
                    if (r != 0)
                        return r < 0 ? -1 : 1;
                    i++;
                    j++;
                }
            }
            if (i < psz1.Length)
                return 1;
            if (j < psz2.Length)
                return -1;
            return zeros;
        }

        /// <summary>
        /// No shell links here: answers as a link that could not be read.
        /// </summary>
        public static string ResolveShortcut(string filename)
        {
            return null;
        }

        /// <summary>
        /// No shell properties dialog here: answers as a dialog that could not be shown.
        /// </summary>
        public static bool ShowFileDetailsProperty(string filename)
        {
            return false;
        }

        /// <summary>
        /// The refresh rate in Hz of the named display; a plain 60 Hz device on this machine.
        /// </summary>
        public static int GetRefreshRate(string deviceName)
        {
            return 60;
        }
    }
}
