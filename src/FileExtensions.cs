/*
 * Classifies paths as images by their extension, checked against three fixed upper-case lists.
 * Before the check, a .lnk shortcut to a folder is resolved to that folder. The accepted set is a
 * static value, and assigning it also writes it to the user settings, so every check here follows
 * the latest choice. ExtensionAccepted scans dropped paths, folder contents and optionally one
 * level of subfolders, and stops at the first visible accepted file. ExtensionsToDialogFilter
 * turns the same lists into an open-dialog pattern.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace ModernView
{
  public class FileExtensions
  {
    /// <summary>
    /// Entries are upper case with the leading dot. Lookups upper-case the result of
    /// Path.GetExtension before calling Contains, so matching ignores the file name's case.
    /// </summary>
    private static readonly List<string> WinImageExtensions = new List<string> { ".JPG", ".JPEG", ".JPE", ".JFIF", ".TIF", ".TIFF", ".BMP", ".GIF", ".PNG", ".TGA", ".ICO" };
    private static readonly List<string> RawImageExtensions = new List<string> { ".3FR", ".3PR", ".ARI", ".ARW", ".BAY", ".CRW", ".CR2", ".CAP", ".CS1", ".DCS", ".DCR", ".DNG", ".DRF", ".EIP", ".ERF", ".FFF", ".IIQ", ".K25", ".KDC", ".MDC", ".MEF", ".MOS", ".MRW", ".NEF", ".NRW", ".OBM", ".ORF", ".PEF", ".PTX", ".PXN", ".R3D", ".RAF", ".RAW", ".RWL", ".RW2", ".RWZ", ".SR2", ".SRF", ".SRW", ".X3F" };
    private static readonly List<string> MiscImageExtensions = new List<string> { ".HDP", ".JXR", ".WDP", ".RWZ", ".PSD", ".EXR", ".DDS", ".JP2", ".J2K", ".TPIC", ".VDA", ".ICB", ".VST", ".PNM", ".PPM", ".PGM", ".PBM" };

    /// <summary>
    /// Starts as AllImages. The property setter below keeps this field and the saved setting in
    /// step.
    /// </summary>
    private static EnumImageExtensions imageExtensionsAccepted = EnumImageExtensions.AllImages;

    /// <summary>
    /// Returns the shortcut's target only when the path ends in exactly ".lnk" and the target is an
    /// existing directory. Any other path gives back the input unchanged, including a shortcut to a
    /// file, an unreadable shortcut or a path that throws.
    /// </summary>
    private static string ResolveDirShortcut(string link)
    {
      try
      {
        if (Path.GetExtension(link) != ".lnk")
          return link;

        string dir = WinAPI.ResolveShortcut(link);
        if (dir != null && dir != string.Empty && System.IO.Directory.Exists(dir))
          return dir;
        else
          return link; // link could not be read, return orginal
      }
      catch
      {
        return link;
      }
    }

    /// <summary>
    /// Keeps input order and drops duplicates after resolution. Two shortcuts to the same folder,
    /// or a shortcut and the folder itself, yield one entry. The Contains check makes the loop
    /// quadratic in the number of paths.
    /// </summary>
    public static List<string> ResolveDirShortcuts(string[] link)
    {
      List<string> list = new List<string>(link.Length);
      for (int i = 0; i < link.Length; i++)
      {
        string dir = ResolveDirShortcut(link[i]);
        if (!list.Contains(dir))
          list.Add(dir);
      }

      return list;
    }

    public static EnumImageExtensions ImageExtensionsAccepted
    {
      get
      {
        return imageExtensionsAccepted;
      }
      set
      {
        imageExtensionsAccepted = value;
        // Stored as an int, which ApplySettings in ManageImageTexture casts back to the enum, so
        // the enum's numeric values are what gets persisted.
        Properties.Settings.Default.AcceptExtensionIndex = (int)value;
      }
    }

    public static bool IsExtensionAccepted(string filename)
    {
      return HasKnownExtension(filename, ImageExtensionsAccepted);
    }

    public static bool IsRaw(string filename)
    {
      return RawImageExtensions.Contains(Path.GetExtension(filename).ToUpperInvariant());
    }

    /// <summary>
    /// A shortcut that resolves to a folder is judged by the folder's extension, so it matches only
    /// when AllFiles is chosen. An exception during resolution or extension parsing returns false,
    /// as does an enum value not listed in the switch.
    /// </summary>
    public static bool HasKnownExtension(string filename, EnumImageExtensions knownExtension)
    {
      try
      {
        string dir = ResolveDirShortcut(filename);
        string extension = Path.GetExtension(dir).ToUpperInvariant();

        switch (knownExtension)
        {
          case EnumImageExtensions.AllImages:
            return (WinImageExtensions.Contains(extension) || RawImageExtensions.Contains(extension) || MiscImageExtensions.Contains(extension));
          case EnumImageExtensions.WinImages:
            return WinImageExtensions.Contains(extension);
          case EnumImageExtensions.RawImages:
            return RawImageExtensions.Contains(extension);
          case EnumImageExtensions.MiscImage:
            return MiscImageExtensions.Contains(extension);
          case EnumImageExtensions.AllFiles:
            return true;
          default:
            break;
        }
      }
      catch
      {
      }

      return false;
    }

    /// <summary>
    /// Returns true as soon as one visible accepted file is found. When exactly one path is given,
    /// it is a folder and LoadSubdirs is set, that folder's direct subfolders are scanned too, one
    /// level deep. Folders that cannot be listed are skipped without error.
    /// </summary>
    public static bool ExtensionAccepted(string[] filePath)
    {
      List<string> fileNameList = ResolveDirShortcuts(filePath);
      List<string> allFileList = new List<string>();
      allFileList.AddRange(fileNameList);

      if (fileNameList.Count == 1 && Directory.Exists(fileNameList[0]) && Properties.Settings.Default.LoadSubdirs)
      {
        try // exception access denied
        {
          string[] subDirs = Directory.GetDirectories(fileNameList[0]);
          allFileList.AddRange(subDirs);
        }
        catch
        {
        }
      }

      foreach (string file in allFileList)
      {
        if (Directory.Exists(file))
        {
          string[] fileNames;
          try //exception folder access denied
          {
            fileNames = Directory.GetFiles(file);
          }
          catch
          {
            continue;
          }
          foreach (string filename in fileNames)
          {
            if (ExtensionAccepted(filename))
              return true;
          }
        }
        else if (ExtensionAccepted(file))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Requires an existing file, not a folder, with an accepted extension and neither the Hidden
    /// nor the System attribute. GetFilesInDir in ManageImageTexture applies the same attribute
    /// rule.
    /// </summary>
    private static bool ExtensionAccepted(string filename)
    {
      if (File.Exists(filename) && FileExtensions.IsExtensionAccepted(filename))
      {
        const FileAttributes ignore = (FileAttributes.Hidden | FileAttributes.System);
        FileAttributes attributes = File.GetAttributes(filename);
        if ((attributes & ignore) == 0)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Builds an open-dialog pattern such as "*.JPG;*.jpg;*.JPEG;*.jpeg" (both cases, for file
    /// systems that match case sensitively). It returns an empty string for an unknown value.
    /// </summary>
    public static string ExtensionsToDialogFilter(EnumImageExtensions knownExtension)
    {
      List<string> list;
      string filter = string.Empty;

      // AllImages concatenates the three lists in a fresh list; the other cases reuse the static
      // lists directly, which the loop below only reads.
      switch (knownExtension)
      {
        case EnumImageExtensions.AllImages:
          list = new List<string>();
          list.AddRange(WinImageExtensions);
          list.AddRange(RawImageExtensions);
          list.AddRange(MiscImageExtensions);
          break;
        case EnumImageExtensions.WinImages:
          list = WinImageExtensions;
          break;
        case EnumImageExtensions.RawImages:
          list = RawImageExtensions;
          break;
        case EnumImageExtensions.MiscImage:
          list = MiscImageExtensions;
          break;
        case EnumImageExtensions.AllFiles:
          filter = "*.*";
          return filter;
        default:
          return filter;
      }

      foreach (string extension in list)
      {
        if (filter != string.Empty)
          filter += ";";
        // Example: ".PNG" adds "*.PNG;*.png". Every later extension is preceded by ";" because
        // filter is then no longer empty.
        filter += "*" + extension + ";*" + extension.ToLowerInvariant();
      }

      return filter;
    }
  }
}
