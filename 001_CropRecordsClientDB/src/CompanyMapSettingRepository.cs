/*
 * Hands out CompanyMapSetting rows that work against the data context's UserDBInfo. GetByID builds
 * one for a company ID, and its constructor loads that row at once. CreateNew returns a blank,
 * unsaved row.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanyMapSettingRepository : CropRecordsPCL.Models.ICompanyMapSettingRepository
    {
        private CRDataContext _dataContext;

        public CompanyMapSettingRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;

        }

        public CropRecordsPCL.Models.ICompanyMapSetting GetByID(Guid id)
        {
            return new CompanyMapSetting(_dataContext.UserDBInfo, id);
        }

        public CropRecordsPCL.Models.ICompanyMapSetting CreateNew()
        {
            return new CompanyMapSetting(_dataContext.UserDBInfo);
        }
    }
}
