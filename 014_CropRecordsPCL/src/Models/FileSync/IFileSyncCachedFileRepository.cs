/*
 * Queries and bulk updates over cached files. It looks them up by checksum or file name, returns
 * batches to download or upload limited by MaxFiles, bulk-marks or resets error state, and maps a
 * cached file back to the sync files linked to it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncCachedFileRepository
    {
        Task<IFileSyncCachedFile> GetBySha1Checksum(string sha1Checksum);

        Task<IFileSyncCachedFile> GetByFileName(string FileName);

        IFileSyncCachedFile CreateNew();

        Task<List<IFileSyncCachedFile>> GetFilesToDownload(int MaxFiles);

        Task<List<IFileSyncCachedFile>> GetFilesToUpload(int MaxFiles);

        Task SetAllUploadingFilesToErrored2();

        Task SetAllDownloadingFilesToErrored2();

        Task ResetDownloadErrors();

        Task ResetUploadErrors();

        /// <summary>
        /// This method and the next both take a cached file and return IFileSyncFile records, split
        /// by whether they are downloaded.
        /// </summary>
        Task<List<IFileSyncFile>> GetFileSyncFilesNotDownloaded(IFileSyncCachedFile fileSyncCachedFile);

        Task<List<IFileSyncFile>> GetFileSyncFilesDownloaded(IFileSyncCachedFile fileSyncCachedFile);

        Task DeleteAll();
    }
}
