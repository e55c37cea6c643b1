/*
 * Hands out CompanyFarmRxOperationFieldDetail objects tied to the data context's UserDBInfo,
 * either for an existing id or as a new row, without querying anything itself.
 */
using CropRecordsClientDB_Standard;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
	[CropRecordsPCL.SRDITransient]
	[CropRecordsPCL.SRDITransientAsInterfaces]
	public class CompanyFarmRxOperationFieldDetailRepository : ICompanyFarmRxOperationFieldDetailRepository
	{
		private CRDataContext xp;

		public CompanyFarmRxOperationFieldDetailRepository(CRDataContext dataContext)
		{
			xp = dataContext;
		}

		/// <summary>
		/// The id goes straight to the entity constructor, which does any loading.
		/// </summary>
		public ICompanyFarmRxOperationFieldDetail GetByID(Guid id)
		{
			return new CompanyFarmRxOperationFieldDetail(xp.UserDBInfo, id);
		}

        public ICompanyFarmRxOperationFieldDetail CreateNew()
        {
            return new CompanyFarmRxOperationFieldDetail(xp.UserDBInfo);
        }
    }
}
