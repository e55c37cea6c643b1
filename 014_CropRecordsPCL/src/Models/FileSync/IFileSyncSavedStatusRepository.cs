using CropRecordsPCL.ClassExtensionMethods;
using CropRecordsPCL.ModelLoggers;
using NLog;
using CropRecordsPCL.ModelLoggers.FileSync;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    /// <summary>
    /// Get returns the single saved status record.
    /// </summary>
    public interface IFileSyncSavedStatusRepository
    {
        Task<IFileSyncSavedStatus> Get();
    }
}
