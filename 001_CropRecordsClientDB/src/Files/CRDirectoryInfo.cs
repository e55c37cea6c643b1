/*
 * Wraps a System.IO.DirectoryInfo behind ICRDirectoryInfo, and CRDirectoryIO hands these out from
 * its lookups. Property reads cope with a missing inner object by returning an empty name or path,
 * DateTime.MinValue, or false.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Files
{
    public class CRDirectoryInfo : ICRDirectoryInfo
    {
        private readonly DirectoryInfo _directoryInfo;

        public CRDirectoryInfo(FilePathApp path)
        {
            _directoryInfo = new DirectoryInfo(path.ToString());
        }

        /// <summary>
        /// CRDirectoryIO.GetParent passes in the result of Directory.GetParent, which is null for a
        /// root path, so this field can be null even though its type says otherwise.
        /// </summary>
        public CRDirectoryInfo(DirectoryInfo directoryInfo)
        {
            _directoryInfo = directoryInfo;
        }

        public string Name => _directoryInfo?.Name ?? "";

        public FilePathApp FullName => _directoryInfo == null ? new FilePathApp(""): new FilePathApp(_directoryInfo.FullName);

        public DateTime LastWriteTimeUtc => _directoryInfo?.LastWriteTimeUtc ?? DateTime.MinValue;

        public DateTime CreationTimeUtc => _directoryInfo?.CreationTimeUtc ?? DateTime.MinValue;

        public bool Exists => _directoryInfo != null && _directoryInfo.Exists;

        public IEnumerable<ICRFileInfo> EnumerateFiles()
        {
            IEnumerable<FileInfo> fileInfos = _directoryInfo.EnumerateFiles();

            // The projection is deferred, so each CRFileInfo is built only as the caller
            // enumerates.
            return fileInfos.Select(fi => new CRFileInfo(fi));
        }

        public IEnumerable<ICRDirectoryInfo> EnumerateDirectories()
        {
            IEnumerable<DirectoryInfo> directoryInfos = _directoryInfo.EnumerateDirectories();

            return directoryInfos.Select(d => new CRDirectoryInfo(d));
        }

        public void Delete()
        {
            _directoryInfo?.Delete();
        }
    }
}
