/*
 * Gives callers access to soil-test rows through the interface, always bound to the data context's
 * UserDBInfo.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB {
    [SRDISingletonAsInterfaces()]
	public class FieldWorkOrderSoilTestRepository : IFieldWorkOrderSoilTestRepository {
		private readonly CRDataContext _dataContext;

		public FieldWorkOrderSoilTestRepository(CRDataContext dataContext) {
			_dataContext = dataContext;
		}
		IFieldWorkOrderSoilTest IFieldWorkOrderSoilTestRepository.CreateNew() {
			// Returns an unsaved object whose ID is Guid.Empty until its first save.
			return new FieldWorkOrderSoilTest(_dataContext.UserDBInfo);
		}
        IFieldWorkOrderSoilTest IFieldWorkOrderSoilTestRepository.GetByID(Guid id) {
            // An unknown or empty ID returns a cleared object with ExistsInDatabase false, not
            // null.
            return new FieldWorkOrderSoilTest(_dataContext.UserDBInfo, id);
        }
    }
}
