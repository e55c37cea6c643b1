/*
 * Desktop implementation of IFileSyncDBFastUpdater: both methods pass the caller's list of
 * fast-update rows, together with the data context's FileSyncDBInfo, to FastUpdateManager and
 * return its bool unchanged.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSync
{
    [SRDISingletonAsInterfaces]
    public class FileSyncDBFastUpdater_Desktop : IFileSyncDBFastUpdater
    {
        private CRDataContext _dataContext;
        public FileSyncDBFastUpdater_Desktop(CRDataContext dataContext) 
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// ConfigureAwait(false) lets the continuation resume on any thread rather than on the
        /// caller's captured context.
        /// </summary>
        public async Task<bool> FileSyncDBUpdateFastAsync(List<IBaseRow_FastUpdate3> fastUpdates) => await CropRecordsClientDB.FastUpdateManager.UpdateFast3Async(_dataContext.FileSyncDBInfo, fastUpdates).ConfigureAwait(false);

        public bool FileSyncDBUpdateFast(List<IBaseRow_FastUpdate3> fastUpdates) => CropRecordsClientDB.FastUpdateManager.UpdateFast3(_dataContext.FileSyncDBInfo, fastUpdates);
    }
}
