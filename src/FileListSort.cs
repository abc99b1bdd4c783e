/*
 * Reorders a list of file paths by the sort key and direction stored in the application settings.
 * DoSort handles the keys that need only the paths (name, extension, random, as provided) itself.
 * For every other key it opens a ReadMetaDataBox over the same paths to read metadata or file
 * info, then replaces the caller's list with the paths returned by a SortExif or SortFile method.
 * The comparers scale their main comparison by the integer value of SortingOrder. The shared
 * startUp flag is cleared once DoSort has actually reordered a list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using ModernView;
using ModernView.Properties;
using System.Windows.Forms;

namespace ModernView
{
    public class FileListSort
    {
        /// <summary>
        /// Stays true until DoSort finishes a sort other than None, AsProvided or an empty list. It
        /// is passed to ReadMetaDataBox.Start and gates StartUpSorting.
        /// </summary>
        public static bool startUp = true;

        /// <summary>
        /// The settings keep the key as an integer index that is cast straight to the enum, so the
        /// stored index must follow the enum's numbering.
        /// </summary>
        public static EnumSortMetaData SortListBy
        {
            get { return (EnumSortMetaData)Settings.Default.SortPropertyIndex; }
        }

        /// <summary>
        /// Comparers multiply by (int)SortingOrder, so the integer values of these two members
        /// decide whether a comparison is kept or flipped.
        /// </summary>
        public static EnumSortOrder SortingOrder
        {
            get
            {
                if (!Settings.Default.SortRevert) return EnumSortOrder.Normal;

                return EnumSortOrder.Revert;
            }
        }

        /// <summary>
        /// True only while startUp is still set and the key is one that DoSort reads metadata or
        /// file info for. Name, extension, random, as-provided and None keys never count.
        /// </summary>
        public static bool StartUpSorting()
        {
            return startUp && SortListBy != EnumSortMetaData.None && SortListBy != EnumSortMetaData.Unknown && 
                SortListBy != EnumSortMetaData.FileExtension && SortListBy != EnumSortMetaData.Random && SortListBy != EnumSortMetaData.AsProvided;
        }

        /// <summary>
        /// The list is passed by ref because the random and metadata branches replace it with a new
        /// list instead of sorting in place. location places the progress box.
        /// </summary>
        public static void DoSort(ref List<string> fileNameList, Point location)
        {
            if (fileNameList.Count <= 0) return;
            // None leaves both the list and startUp untouched.
            if (SortListBy == EnumSortMetaData.None) return;

            // Keeps the incoming order, reversed only when Revert is set, and leaves startUp set.
            if (SortListBy == EnumSortMetaData.AsProvided)
            {
                if (SortingOrder == EnumSortOrder.Revert) fileNameList.Reverse();
                return;
            }

            // Unknown falls back to a natural sort on the file name alone, ignoring directories.
            if (SortListBy == EnumSortMetaData.Unknown)
            {
                fileNameList.Sort(new StringLogicalComparerFileName());
                startUp = false;
                return;
            }

            if (SortListBy == EnumSortMetaData.FileExtension)
            {
                fileNameList.Sort(new StringLogicalComparerFileExtension());
                startUp = false;
                return;
            }

            if (SortListBy == EnumSortMetaData.Random)
            {
                // SortFile.Random empties the list it is given, so this assignment is what keeps
                // the paths. SortingOrder has no effect here.
                fileNameList = SortFile.Random(fileNameList);  
                startUp = false;
                return;
            }

            var readMetaDataBox = new ReadMetaDataBox();

            // Point.IsEmpty is true only for (0,0), so a requested position at the origin is also
            // centred.
            if (location.IsEmpty)
                readMetaDataBox.StartPosition = FormStartPosition.CenterScreen;
            else
            {
                readMetaDataBox.StartPosition = FormStartPosition.Manual;
                readMetaDataBox.Location = location;
            }

            readMetaDataBox.PathList = fileNameList;

            // Each case requests only the data its ordering uses: metadata for rating, dimension
            // and aspect ratio, file info for date modified and size, and both for date taken,
            // which needs modified times for undated files. Start is called before any result list
            // is read.
            switch (SortListBy)
            {
                case EnumSortMetaData.FileRating:
                    readMetaDataBox.ReadType = EnumReaderFileMetaData.MetaData;
                    readMetaDataBox.Start(startUp);
                    fileNameList = SortExif.OrderByRating(readMetaDataBox.MetaDataList);
                    break;
                case EnumSortMetaData.ExifDateTaken:
                    readMetaDataBox.ReadType = EnumReaderFileMetaData.Both;
                    readMetaDataBox.Start(startUp);
                    fileNameList = SortExif.OrderByDatenTaken(readMetaDataBox.MetaDataList, readMetaDataBox.FileInfoList);
                    break;
                case EnumSortMetaData.Dimension:
                    readMetaDataBox.ReadType = EnumReaderFileMetaData.MetaData;
                    readMetaDataBox.Start(startUp);
                    fileNameList = SortExif.OrderByDimensions(readMetaDataBox.MetaDataList);
                    break;
                case EnumSortMetaData.AspectRatio:
                    readMetaDataBox.ReadType = EnumReaderFileMetaData.MetaData;
                    readMetaDataBox.Start(startUp);
                    fileNameList = SortExif.OrderByAspectRatio(readMetaDataBox.MetaDataList);
                    break;
                case EnumSortMetaData.FileDateModified:
                    readMetaDataBox.ReadType = EnumReaderFileMetaData.FileInfo;
                    readMetaDataBox.Start(startUp);
                    fileNameList = SortFile.OrderByDateModified(readMetaDataBox.FileInfoList);
                    break;
                case EnumSortMetaData.FileSize:
                    readMetaDataBox.ReadType = EnumReaderFileMetaData.FileInfo;
                    readMetaDataBox.Start(startUp);
                    fileNameList = SortFile.OrderBySize(readMetaDataBox.FileInfoList);
                    break;
            }

            // Also reached for a key with no case above, which leaves the list unchanged but still
            // clears startUp.
            startUp = false;
        }

        /// <summary>
        /// Compares only the file-name part of each path with StrCmpLogicalW, so digit runs compare
        /// as numbers, e.g. img2.jpg before img10.jpg.
        /// </summary>
        private class StringLogicalComparerFileName: IComparer<string>
        {
            public int Compare(string obj1, string obj2)
            {
                int result = WinAPI.StrCmpLogicalW(Path.GetFileName(obj1), Path.GetFileName(obj2));
                if (result != 0)  return result * ((int)FileListSort.SortingOrder);
                return result;
            }
        }

        /// <summary>
        /// Extensions are upper-cased so .jpg and .JPG group together. Within one extension the
        /// name comparison is scaled by SortingOrder too, so Revert flips both levels. Ascending
        /// example: a.png, c.JPG, b.jpg become b.jpg, c.JPG, a.png.
        /// </summary>
        private class StringLogicalComparerFileExtension : IComparer<string>
        {
            public int Compare(string obj1, string obj2)
            {
                var ext1 = Path.GetExtension(obj1).ToUpperInvariant();
                var ext2 = Path.GetExtension(obj2).ToUpperInvariant();

                if (ext1 != ext2) return WinAPI.StrCmpLogicalW(ext1, ext2) * ((int)FileListSort.SortingOrder);
                return WinAPI.StrCmpLogicalW(Path.GetFileName(obj1), Path.GetFileName(obj2)) * ((int)FileListSort.SortingOrder);
            }
        }

        public static class SortExif
        {
            /// <summary>
            /// Files whose DateTaken is DateTime.MinValue are split off and appended after all
            /// dated files, in last-write order taken from fileInfoList. An undated path is
            /// appended only if a FileInfo.FullName equals it exactly, because Contains uses plain
            /// string equality.
            /// </summary>
            public static List<string> OrderByDatenTaken(List<ReadMetaData> exifList, List<FileInfo> fileInfoList)
            {
                exifList.Sort(new CompareDatenTaken());

                List<string> fileNameWithExif = new List<string>();
                List<string> fileNameWithOutExif = new List<string>();

                foreach (var f in exifList)
                {
                    if (f.DateTaken == DateTime.MinValue)
                        fileNameWithOutExif.Add(f.Path);
                    else
                        fileNameWithExif.Add(f.Path);
                }

                if (fileNameWithOutExif.Count != 0)
                {
                    // Sorts the caller's FileInfo list in place, scaled by SortingOrder like the
                    // dates.
                    fileInfoList.Sort(new SortFile.CompareDateModified());

                    foreach (var f in fileInfoList)
                    {
                        if (fileNameWithOutExif.Contains(f.FullName))
                            fileNameWithExif.Add(f.FullName);
                    }
                }

                return fileNameWithExif;
            }

            public static List<string> OrderByDimensions(List<ReadMetaData> exifList)
            {
                exifList.Sort(new CompareDimension());

                var fileNameList = new List<string>();

                foreach (var f in exifList)
                {
                    fileNameList.Add(f.Path);
                }

                return fileNameList;
            }

            public static List<string> OrderByAspectRatio(List<ReadMetaData> exifList)
            {
                exifList.Sort(new CompareAspectRatio());

                var fileNameList = new List<string>();

                foreach (var f in exifList)
                {
                    fileNameList.Add(f.Path);
                }

                return fileNameList;
            }

            /// <summary>
            /// CompareRating swaps its operands, so under the same SortingOrder ratings run in the
            /// opposite direction to the other keys.
            /// </summary>
            public static List<string> OrderByRating(List<ReadMetaData> exifList)
            {
                exifList.Sort(new CompareRating());

                var fileNameList = new List<string>();

                foreach (var f in exifList)
                {
                    fileNameList.Add(f.Path);
                }

                return fileNameList;
            }

            private class CompareDatenTaken : IComparer<ReadMetaData>
            {
                /// <summary>
                /// Equal dates break the tie by natural file-name order that is not scaled by
                /// SortingOrder, so tied files stay ascending by name even under Revert. The
                /// dimension and aspect-ratio comparers follow the same rule.
                /// </summary>
                public int Compare(ReadMetaData obj1, ReadMetaData obj2)
                {      
                        if (obj1.DateTaken == obj2.DateTaken)
                            return WinAPI.StrCmpLogicalW(Path.GetFileName(obj1.Path),Path.GetFileName(obj2.Path));
                        else
                            return obj1.DateTaken.CompareTo(obj2.DateTaken) * ((int)FileListSort.SortingOrder);
                }
            }

            private class CompareDimension : IComparer<ReadMetaData>
            {
            public int Compare(ReadMetaData obj1, ReadMetaData obj2)
                {
                    if (obj1.Dimension == obj2.Dimension)
                        return WinAPI.StrCmpLogicalW(Path.GetFileName(obj1.Path), Path.GetFileName(obj2.Path));
                    else
                        return obj1.Dimension.CompareTo(obj2.Dimension) * ((int)FileListSort.SortingOrder);
                }
            }

            private class CompareAspectRatio : IComparer<ReadMetaData>
            {
                public int Compare(ReadMetaData obj1, ReadMetaData obj2)
                {
                    if (obj1.AspectRatio == obj2.AspectRatio)
                        return WinAPI.StrCmpLogicalW(Path.GetFileName(obj1.Path), Path.GetFileName(obj2.Path));
                    else
                        return obj1.AspectRatio.CompareTo(obj2.AspectRatio) * ((int)FileListSort.SortingOrder);
                }
            }

            private class CompareRating : IComparer<ReadMetaData>
            {
                public int Compare(ReadMetaData obj1, ReadMetaData obj2)
                {    
                        // obj2 is compared with obj1 here, the reverse of the other comparers.
                        if (obj1.Rating == obj2.Rating)
                            return WinAPI.StrCmpLogicalW(Path.GetFileName(obj1.Path), Path.GetFileName(obj2.Path));
                        else
                            return obj2.Rating.CompareTo(obj1.Rating) * ((int)FileListSort.SortingOrder);
                }
            }
        }

        public static class SortFile
        {
            /// <summary>
            /// Repeatedly moves a randomly chosen element from the input to the result, so the
            /// caller's list ends up empty and each entry appears exactly once in the returned
            /// list.
            /// </summary>
            public static List<string> Random(List<string> fileNameList)
            {
                var shuffledList = new List<string>(fileNameList.Count);
                var randomizer = new System.Random();
                while (fileNameList.Count > 0)
                {
                    int index = randomizer.Next(fileNameList.Count);
                    shuffledList.Add(fileNameList[index]);
                    fileNameList.RemoveAt(index);
                }
                return shuffledList;
            }

            public static List<string> OrderByDateModified(List<FileInfo> fileInfoList)
            {
                return OrderBy(fileInfoList, new CompareDateModified());
            }

            public static List<string> OrderBySize(List<FileInfo> fileInfoList)
            {
                return OrderBy(fileInfoList, new CompareSize());
            }

            /// <summary>
            /// Sorts the passed FileInfo list in place, then returns the full paths in that order.
            /// </summary>
            private static List<string> OrderBy(List<FileInfo> fileInfoList, IComparer<FileInfo> comparer)
            {
                fileInfoList.Sort(comparer);

                var fileNameList = new List<string>();

                foreach (var f in fileInfoList)
                {
                    fileNameList.Add(f.FullName);
                }

                return fileNameList;
            }

            /// <summary>
            /// Public because OrderByDatenTaken reuses it for files without a date taken. Ties
            /// compare the name without its directory.
            /// </summary>
            public class CompareDateModified: IComparer<FileInfo>
            {
                public int Compare(FileInfo obj1, FileInfo obj2)
                {

                        if (obj1.LastWriteTime == obj2.LastWriteTime)
                            return WinAPI.StrCmpLogicalW(obj1.Name, obj2.Name);
                        else
                            return obj1.LastWriteTime.CompareTo(obj2.LastWriteTime) * ((int)FileListSort.SortingOrder);
                }
            }

            public class CompareSize : IComparer<FileInfo>
            {
                public int Compare(FileInfo obj1, FileInfo obj2)
                {

                    if (obj1.Length == obj2.Length)
                        return WinAPI.StrCmpLogicalW(obj1.Name, obj2.Name);
                    else
                        return obj1.Length.CompareTo(obj2.Length) * ((int)FileListSort.SortingOrder);
                }
            }
        }
    }
}
