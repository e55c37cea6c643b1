/*
 * Serves field regions through IFieldRegionRepository, always against the data context's user
 * database. GetByID loads at once, and Save uses the revision-adding save.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	[SRDISingletonAsInterfaces]
	public class FieldRegionRepository_Desktop : IFieldRegionRepository
	{
		private readonly CRDataContext _cRDataContext;
		public FieldRegionRepository_Desktop(CRDataContext dataContext)
		{
			_cRDataContext = dataContext;
		}

		public IFieldRegion CreateNew()
		{
			return new FieldRegion(_cRDataContext.UserDBInfo);
		}
		public IFieldRegion GetByID(System.Guid id)
		{
			return new FieldRegion(_cRDataContext.UserDBInfo, id);
		}
		public bool Save(IFieldRegion fieldRegion)
		{
			return fieldRegion.Save();
		}
	}
}
