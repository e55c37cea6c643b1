/*
 * Keeps a set of string maintenance flags. Each flag can be tested, added or removed one at a
 * time, and all flags can be cleared at once.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncMaintenanceRepository
    {
        Task<bool> MaintenanceFlagExists(string flag);

        Task AddMaintenanceFlag(string flag);

        Task RemoveMaintenanceFlag(string flag);

        Task RemoveAllMaintenanceFlags();
    }
}
