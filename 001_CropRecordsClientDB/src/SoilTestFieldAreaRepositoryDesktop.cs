/*
 * Exposes name lookups of soil test field areas through the repository interface, passing the user
 * database info from the injected data context to SoilTestFieldArea_Manager.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;



namespace CropRecordsClientDB
{
    [SRRepo]
    public class SoilTestFieldAreaRepositoryDesktop : ISoilTestFieldAreaRepository
    {

        private CRDataContext _dataContext;
        public SoilTestFieldAreaRepositoryDesktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public Guid GetSoilTestFieldAreaIDByName(String fieldArea)
        {
            return SoilTestFieldArea_Manager.GetSoilTestFieldAreaIDByName(_dataContext.UserDBInfo, fieldArea);
        }

        /// <summary>
        /// Returns null when no non-deleted row has that name.
        /// </summary>
        public ISoilTestFieldArea GetSoilTestFieldAreaByName(String fieldArea) {
            return SoilTestFieldArea_Manager.GetSoilTestFieldAreaByName(_dataContext.UserDBInfo,fieldArea); 
        }
    }
}
