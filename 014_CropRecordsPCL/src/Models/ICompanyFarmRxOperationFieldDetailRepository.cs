/*
 * Fetches an Rx operation field detail by ID, or creates a new one.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmRxOperationFieldDetailRepository {
        ICompanyFarmRxOperationFieldDetail GetByID(Guid id);
        ICompanyFarmRxOperationFieldDetail CreateNew();
    }
}
