/*
 * Manages per-topic directory exclusions stored as FileSyncTopicDirectoryExclusion rows: list a
 * topic's rows, add or remove one path, or test a path. ClearAllDirectoryExclusions takes no
 * topic.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncTopicDirectoryExclusionRepository
    {
        Task<List<FileSyncTopicDirectoryExclusion>> GetExclusions(IFileSyncTopic fileSyncTopic);
        Task AddDirectoryExclusion(IFileSyncTopic fileSyncTopic, string filePath);
        Task RemoveDirectoryExclusion(IFileSyncTopic fileSyncTopic, string filePath);
        Task<bool> IsExcluded(IFileSyncTopic fileSyncTopic, string filePath);
        Task ClearAllDirectoryExclusions();
    }
}
