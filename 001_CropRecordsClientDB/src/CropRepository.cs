/*
 * Looks up crops by ID for callers of ICropRepository. Each Crop is built from the user database
 * info of the injected data context.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class CropRepository : ICropRepository
    {
        private CRDataContext _dataContext;

        public CropRepository(CRDataContext crDataContext)
        {
            _dataContext = crDataContext;
        }

        public ICrop GetByID(Guid id)
        {
            return new Crop(_dataContext.UserDBInfo, id);
        }
    }    
}
