/*
 * Repository for cache directory records. It fetches one by ID or lists them all, both
 * asynchronously, and CreateNew returns synchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncCacheDirectoryRepository
    {
        Task<IFileSyncCacheDirectory> GetByID(System.Guid id);

        IFileSyncCacheDirectory CreateNew();

        Task<List<IFileSyncCacheDirectory>> FileSyncCacheDirectories();
    }
}
