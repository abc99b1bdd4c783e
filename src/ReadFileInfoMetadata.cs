/*
 * Reads file details for a list of paths in one batch. The caller sets PathList and ReadType,
 * calls Run, then reads MetaDataList and/or FileInfoList. Run dispatches to one of three loops.
 * Each loop clears the list or lists it fills, walks the paths in order and increments
 * ProgressCount after every path. Entries are appended in path order, so index i in a filled list
 * belongs to PathList[i].
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace ModernView
{
    /// <summary>
    /// For reading image file info and metadata.
    /// </summary>
    public class ReadFileInfoMetadata
    {
        private List<string> pathList;
        private List<ReadMetaData> metaDataList = new List<ReadMetaData>();
        private List<FileInfo> fileInfoList = new List<FileInfo>();
        private EnumReaderFileMetaData readType;
        /// <summary>
        /// Number of paths handled by the latest read. It is reset to zero only when PathList is
        /// non-null, so a null list leaves the previous count in place.
        /// </summary>
        private int progressCount;
        public ReadFileInfoMetadata()
        {
        }
        public List<string> PathList
        {
            get { return pathList; }
            set { pathList = value; }
        }
        public EnumReaderFileMetaData ReadType
        {
            get { return readType; }
            set { readType = value; }
        }
        public int ProgressCount
        {
            get { return progressCount; }
        }
        public List<ReadMetaData> MetaDataList
        {
            get { return metaDataList; }
        }
        public List<FileInfo> FileInfoList
        {
            get { return fileInfoList; }
        }
        /// <summary>
        /// Reads whatever ReadType selects; any value other than MetaData or FileInfo reads both
        /// lists.
        /// </summary>
        public void Run()
        {
            if (ReadType == EnumReaderFileMetaData.MetaData)
                ReadMetadata();
            else if (ReadType == EnumReaderFileMetaData.FileInfo)
                ReadFileInfo();
            else
                ReadFileInfoAndMetadata();
        }
        /// <summary>
        /// Gets the metadata of a file.
        /// </summary>
        private void ReadMetadata()
        {
            // Only the metadata list is cleared; FileInfoList keeps whatever an earlier run put in
            // it.
            metaDataList.Clear();

            if (pathList == null)
                return;

            progressCount = 0;
            foreach (string path in pathList)
            {
                ReadMetaData metaData = new ReadMetaData();
                // The current FileListSort.SortListBy value is passed in when each metadata entry
                // is initialised.
                metaData.InitViaWpf(path, FileListSort.SortListBy);
                metaDataList.Add(metaData);
                progressCount++;
            }
        }
        /// <summary>
        /// Gets the FileInfo of a file.
        /// </summary>
        private void ReadFileInfo()
        {
            fileInfoList.Clear();

            if (pathList == null)
                return;

            progressCount = 0;
            foreach (string path in pathList)
            {
                // Constructing a FileInfo does not require the file to exist; its attributes are
                // fetched from disk lazily when first read.
                FileInfo info = new FileInfo(path);
                fileInfoList.Add(info);
                progressCount++;
            }
        }
        /// <summary>
        /// Gets the FileInfo & metadata of a file.
        /// </summary>
        private void ReadFileInfoAndMetadata()
        {
            metaDataList.Clear();
            fileInfoList.Clear();

            if (pathList == null)
                return;

            progressCount = 0;
            // Both lists grow together, one FileInfo and one ReadMetaData per path, which keeps
            // them index-aligned.
            foreach (string path in pathList)
            {
                FileInfo info = new FileInfo(path);
                fileInfoList.Add(info);
                ReadMetaData metaData = new ReadMetaData();
                metaData.InitViaWpf(path, FileListSort.SortListBy);
                metaDataList.Add(metaData);
                progressCount++;
            }
        }
    }
}
