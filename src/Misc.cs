/*
 * Static helpers for a viewer application: an assembly name and version string, the video card's
 * memory read once through WMI and then cached, a short form of file paths for display, error
 * message boxes raised on background threads after a delay, and the zoom arithmetic. The zoom
 * functions scale geometrically. A step down undoes a step up of the same percent, and
 * ZoomForValues spreads a change from a start value to an end value evenly over a number of steps.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Management;
using System.Threading;

namespace ModernView
{
    public class Misc
    {
        // Get Version
        public static string GetVersion()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return assembly.GetName().Name + " " + assembly.GetName().Version.Major + "." + assembly.GetName().Version.Minor + "." + assembly.GetName().Version.Build;
        }

        // Get VideoMemorySize in Megabytes
        //
        // No need to Dispose Objects
        // http://stackoverflow.com/questions/5132750/imanagementobject-and-using-blocks-in-c-sharp/13005322#13005322
        //
        static private int videoCardRAMMegaBytes = 0;
        public static int GetVideoMemoryMB()
        {
            // Zero means "not yet queried", so a machine that reports no memory is queried again
            // on every call.
            if (videoCardRAMMegaBytes != 0)
                return videoCardRAMMegaBytes;

            Object AdapterRAM = null;
            ManagementClass managementClass = new ManagementClass("Win32_VideoController");
            {
                // Only the first controller's AdapterRAM is read, even if there are several.
                foreach (ManagementObject managementObject in managementClass.GetInstances())
                {
                    {
                        AdapterRAM = managementObject.Properties["AdapterRAM"].Value;
                        break;
                    }
                }
                // The unboxing cast assumes the WMI value is a uint; a missing value becomes 0.
                // Being 32-bit unsigned, the result tops out at 4095 MB. For example, 2147483648
                // bytes gives 2048 MB.
                uint videoCardRAM = (uint)(AdapterRAM ?? 0u);
                videoCardRAMMegaBytes = (int)(videoCardRAM / 1024u / 1024u);
                return videoCardRAMMegaBytes;
            }
        }

        // Path shortener
        public static string ShortenPath(string filePath)
        {
            string newFilePath = string.Empty;
            if (!string.IsNullOrEmpty(filePath))
            {
                string fileName = Path.GetFileName(filePath);
                // Splitting on backslash: "C:\a\b\c\file.txt" gives 5 sections and becomes
                // "C:\...\c\file.txt". "C:\a\file.txt" gives 3 sections and is kept whole. Fewer
                // sections become root plus file name. Null or empty input returns an empty
                // string.
                var dirSections = filePath.Split('\\');
                string middle = string.Empty;
                if (dirSections.Length == 3)
                {
                    middle = dirSections[1] + "\\";
                }
                else if (dirSections.Length > 3)
                {
                    middle = "...\\" + dirSections[dirSections.Length - 2] + "\\";
                }
                newFilePath = Path.GetPathRoot(filePath) + middle + fileName;
            }
            return newFilePath;
        }

        // MessageBox in a Thread
        public static void MessageBoxThreaded(string message)
        {
            var thr = new Thread(ShowMessageBox);
            // A background thread does not keep the process alive once the main threads end.
            thr.IsBackground = true;
            var m = new MessageBoxStruct();
            m.message = message;
            m.icon = MessageBoxIcon.Error;
            // The default 500 ms delay and Error icon are shared with the icon overload below.
            m.sleep = 500;
            thr.Start(m);
        }
        //
        public static void MessageBoxThreaded(string message, int sleep)
        {
            var thr = new Thread(ShowMessageBox);
            thr.IsBackground = true;
            var m = new MessageBoxStruct();
            m.message = message;
            m.icon = MessageBoxIcon.Error;
            m.sleep = sleep;
            thr.Start(m);
        }
        //
        public static void MessageBoxThreaded(string message, System.Windows.Forms.MessageBoxIcon icon)
        {
            var thr = new Thread(ShowMessageBox);
            thr.IsBackground = true;
            var m = new MessageBoxStruct();
            m.message = message;
            m.icon = icon;
            m.sleep = 500;
            thr.Start(m);
        }
        // For MessageBoxThreaded
        private struct MessageBoxStruct
        {
            public string message;
            public System.Windows.Forms.MessageBoxIcon icon;
            public int sleep;
        }
        private static void ShowMessageBox(object data)
        {
            // The struct arrives boxed through Thread.Start and is unboxed here. A sleep of zero
            // or less shows the box at once.
            MessageBoxStruct m = (MessageBoxStruct)data;
            if (m.sleep > 0)
            {
                Thread.Sleep(m.sleep);
            }
            MessageBox.Show(m.message, "ModernView", MessageBoxButtons.OK, m.icon);
        }

        #region "Smooth Zoom In/Out Functions"

        // Increment with percentage
        public static double PercentValueUp(double value, double upPercent)
        {
            // Non-positive value or percent returns the input unchanged.
            if (value <= 0 || upPercent <= 0)
                return value;

            value += value*upPercent*0.01;

            return value;
        }

        // Decrement with percentage
        public static double PercentValueDown(double value, double upPercent)
        {
            if (value <= 0 || upPercent <= 0)
                return value;

            double upValue = upPercent*0.01;
            // Dividing by 1 + p makes this the exact inverse of PercentValueUp. With 10 percent,
            // 110 becomes 110 × (1 − 0.1/1.1) = 100.
            double zoomOut = -upValue/(1.0f + upValue);

            value += value*zoomOut;

            return value;
        }

        // Increment with Percentage with rounds
        public static double PercentSignedSteps(double value, double upPercent, int steps)
        {
            if (value <= 0 || upPercent <= 0 || steps == 0)
                return value;

            double upValue = upPercent*0.01;
            double roundValue = 0.0f;
            // The sign of steps picks growth or its inverse, applied |steps| times. For 100 at 10
            // percent, steps 2 gives 121 and steps −2 gives about 82.6.
            if (steps > 0)
                roundValue = upValue;
            else
                roundValue = -upValue/(1.0f + upValue);

            steps = System.Math.Abs(steps);

            for (int i = 0; i < steps; ++i)
            {
                value += value*roundValue;
            }

            return value;
        }

        private static double ScaleUpForValues(double startValue, double endValue, int steps)
        {
            if (steps <= 0)
            {
                Debugger.Break();
                // A zero rate leaves ZoomForValues at startValue for every step.
                return 0.0f;
            }

            // Returns the per-step rate r with start × (1+r)^steps = end. From 100 to 400 in 2
            // steps, r = sqrt(4) − 1 = 1.
            return System.Math.Pow(endValue/startValue, 1.0/steps) - 1.0f;
        }

        private static double ScaleDownForValues(double startValue, double endValue, int steps)
        {
            if (steps <= 0)
            {
                Debugger.Break();
                return 1.0f;
            }

            // Returns the per-step factor itself. From 400 to 100 in 2 steps it is 0.5; returning
            // 1 on bad steps likewise leaves the value unchanged.
            return System.Math.Pow(endValue/startValue, 1.0/steps);
        }

        // Calculate Value For Step
        public static double ZoomForValues(double startValue, double endValue, int steps, int curStep)
        {
            double value = 0.0f;

            // Equal values take the growth branch with rate 0. Step 1 of 400→100 over 2 steps
            // gives 200, and step 2 gives 100. A curStep of 0 or less returns startValue.
            if (startValue > endValue)
            {
                double downPercent = ScaleDownForValues(startValue, endValue, steps);
                value = startValue;
                for (int i = 0; i < curStep; ++i)
                {
                    value *= downPercent;
                }
            }
            else
            {
                double upPercent = ScaleUpForValues(startValue, endValue, steps);
                value = startValue;
                for (int i = 0; i < curStep; ++i)
                {
                    value += value*upPercent;
                }
            }

            return value;
        }

        #endregion "Smooth Zoom In/Out Functions"
    }
}
