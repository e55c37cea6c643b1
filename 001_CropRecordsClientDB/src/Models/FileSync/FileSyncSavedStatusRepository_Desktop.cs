/*
 * Gives access to the one saved file-sync status row, whose ID is a fixed GUID that matches the
 * row FileSyncSavedStatus_DB.InitializeData writes. Get loads that row through the data context's
 * FileSyncDBInfo.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models.FileSync;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB.Database;

namespace CropRecordsClientDB.Models.FileSync
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FileSyncSavedStatusRepository_Desktop : CropRecordsPCL.Models.FileSync.IFileSyncSavedStatusRepository
    {
        CRDataContext _dataContext;

        public FileSyncSavedStatusRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public async Task<IFileSyncSavedStatus> Get()
        {
            var retval = new FileSyncSavedStatus_Desktop(_dataContext.FileSyncDBInfo);
            // The result of Load is ignored. The ID is set afterwards so the returned object still
            // carries the fixed GUID when no row was found, and a later Save targets that row.
            await retval.Load(new Guid("9DB96528-FDA4-4206-AC50-71C252F951AD")).ConfigureAwait(false);
            retval.FileSyncSavedStatusID = new Guid("9DB96528-FDA4-4206-AC50-71C252F951AD");
            return retval;
        }
    }
}
