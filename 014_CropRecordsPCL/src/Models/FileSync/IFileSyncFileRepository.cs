using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    /// <summary>
    /// Repository for FileSyncFile records, looked up by ID, path, topic, farm or field.
    /// </summary>
    public interface IFileSyncFileRepository
    {
        Task<IFileSyncFile> GetByID(System.Guid id);

        IFileSyncFile CreateNew();

        Task<IFileSyncFile> GetFileSyncFileAsync(FilePathApp filePath);

        IFileSyncFile GetFileSyncFile(FilePathApp filePath);

        Task<List<IFileSyncFile>> GetFileSyncFiles(FilePathApp filePath);

        Task<List<IFileSyncFile>> ChangedLocalFiles();
        
        /// <summary>
        /// downloadedOnly narrows the results to downloaded files, and extension narrows them by
        /// file type.
        /// </summary>
        List<IFileSyncFile> GetFileSyncFilesForField(System.Guid farmID, System.Guid fieldID, bool downloadedOnly, string extension);

        List<IFileSyncFile> GetFileSyncFilesForFarm(System.Guid farmID, bool downloadedOnly, string extension);

        /// <summary>
        /// excludeDirectories leaves out directory rows.
        /// </summary>
        Task<List<IFileSyncFile>> GetAllFileSyncFiles(bool downloadedOnly, bool excludeDirectories);

        Task<List<IFileSyncFile>> GetSubFiles(IFileSyncFile fileSyncFile);

        /// <summary>
        /// This gets the sum of all the FileSize properties for all the FileSyncFile records.
        /// </summary>
        /// <returns>Total number of bytes downloaded</returns>
        Task<long> GetTotalBytesDownloaded();

        /// <summary>
        /// Returns only direct children of the directory, unlike GetSubFiles.
        /// </summary>
        Task<List<IFileSyncFile>> GetImmediateSubFilesOfDirectory(FilePathApp filePath);

        /// <summary>
        /// GetDuplicateFileSyncFiles
        /// </summary>
        /// <returns>A list of FilePaths. These FilePaths are to directories only. Duplicate files have the exact same SHA1 Checksum.</returns>
        Task<List<FilePathApp>> GetDuplicateFileSyncFilePaths();
        /// <summary>
        /// Deletes every file record that belongs to the topic.
        /// </summary>
        Task DeleteFileSyncFilesForTopic(System.Guid fileSyncTopicID);

        /// <summary>
        /// This recreates a list of SwatMaps located in the FileSyncFile records
        /// </summary>
        /// <returns>A List of FileSyncFiles</returns>
        List<IFileSyncFile> GetAllSwatMaps();

        /// <summary>
        /// Removes the records of deleted files.
        /// </summary>
        Task PurgeAllDeletedFileSyncFiles();

        Task<List<IFileSyncFile>> GetByFileSyncTopicHistoryID(System.Guid fileSyncTopicHistoryID);

        Task DeleteAll();
    }
}
