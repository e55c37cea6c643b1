/*
 * Answers name-to-ID lookups for field areas by passing the user database from the injected
 * CRDataContext to TissueTestFieldArea_Manager.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class TissueTestFieldAreaRepository : ITissueTestFieldAreaRepository
    {
        private CRDataContext _dataContext;
        public TissueTestFieldAreaRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// Returns Guid.Empty when no non-deleted area has that name.
        /// </summary>
        public Guid GetTissueTestFieldAreaIDByName(string fieldArea)
        {
            return TissueTestFieldArea_Manager.GetTissueTestFieldAreaIDByName(_dataContext.UserDBInfo, fieldArea);
        }

    }
}
