/*
 * Creates, loads and saves CropPlanting objects against the data context's user database.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropPlantingRepository : ICropPlantingRepository
    {
        private CRDataContext _dataContext;

        public CropPlantingRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public ICropPlanting GetByID(Guid id)
        {
            // Load runs in the constructor, so an unknown ID yields a cleared planting carrying
            // that ID, not null.
            var cropPlanting = new CropRecordsClientDB.CropPlanting(_dataContext.UserDBInfo,id);
            return cropPlanting;
        }

        public bool Save(ICropPlantingProperties cropPlanting)
        {
            // Any object other than a CropPlanting, including null, returns false without saving.
            return cropPlanting is CropRecordsClientDB.CropPlanting planting && planting.Save();
        }

        public ICropPlanting CreateNew()
        {
            var cropPlanting = new CropRecordsClientDB.CropPlanting(_dataContext.UserDBInfo);
            return cropPlanting;
        }
    }
}
