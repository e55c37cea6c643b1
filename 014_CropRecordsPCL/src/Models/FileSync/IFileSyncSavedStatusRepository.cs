/*
 * Gives access to the saved sync status through a single Get call that takes no ID.
 */
using NLog;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncSavedStatusRepository
    {
        Task<IFileSyncSavedStatus> Get();
    }
}
