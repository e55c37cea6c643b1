/*
 * Looks up a farm by ID and passes it, with the current client device user, to the deletion
 * repository to remove file-sync files for deleted fields. This happens only when the farm is
 * found and exists in the database.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.FileSync;

[SRDISingleton]
public class CRFileSyncClient_DeleteFileSyncFilesForDeletedField(IClientDeviceUser clientDeviceUser, IFarmRepository farmRepository, IFileSyncFileDeletionRepository fileSyncFileDeletionRepository) {
    private readonly IClientDeviceUser cdb = clientDeviceUser;
    private readonly IFarmRepository cdc = farmRepository;
    private readonly IFileSyncFileDeletionRepository cdd = fileSyncFileDeletionRepository;


    public async Task<bool> DeleteFileSyncFilesForDeletedField(Guid farmID) {
        var farm = cdc.GetByID(farmID);
        if (farm==null)
        {
            return false;
        }
        // A farm that is returned but not marked as existing in the database is treated like a
        // missing one: the method returns false and makes no deletion call.
        if (!farm.ExistsInDatabase) 
        {
            return false;
        }
        return await cdd.DeleteFileSyncFilesForDeletedFields(farm, cdb).ConfigureAwait(false);
    }
}
