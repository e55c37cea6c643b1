/*
 * Async repository of topic history properties that can also return a temporary download URL for a
 * history entry.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncTopicHistoryAsyncRepository: IAsyncRepository<IFileSyncTopicHistoryProperties>
    {
        Task<string> TemporaryDownloadUrl(IFileSyncTopicHistoryProperties properties);
    }
}
