/*
 * Deletes sync file records for a farm's deleted fields on behalf of a client device user, and
 * returns a bool.
 */
using NLog;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncFileDeletionRepository
    {
        Task<bool> DeleteFileSyncFilesForDeletedFields(IFarm farm, IClientDeviceUser clientDeviceUser);
    }
}
