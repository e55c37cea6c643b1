/*
 * Keeps the last time each directory path was checked, as a DateTime. SetLastTimeDirectoryChecked
 * takes a delaySaving flag, and SaveChanges is a separate call.
 */
using SQLite;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncDirectoryChangedTimeRepository
    {
        Task<System.DateTime> GetLastTimeDirectoryChecked(string directoryPath);

        Task SetLastTimeDirectoryChecked(string directoryPath, System.DateTime lastCheckedTime, bool delaySaving);

        Task SaveChanges();

    }
}
