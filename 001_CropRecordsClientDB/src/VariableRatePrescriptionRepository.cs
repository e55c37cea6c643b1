/*
 * Gives callers a VariableRatePrescription tied to the data context's user database. GetByID loads
 * an existing record, and CreateNew returns an empty unsaved one that gets its ID on first Save.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System;

namespace CropRecordsClientDB
{
    public class VariableRatePrescriptionRepository : IVariableRatePrescriptionRepository
    {
        private CRDataContext asb;
        public VariableRatePrescriptionRepository(CRDataContext dataContext)
        {
            asb = dataContext;
        }
        public IVariableRatePrescription GetByID(Guid id)
        {
            return new VariableRatePrescription(asb.UserDBInfo, id);
        }
        public IVariableRatePrescription CreateNew()
        {
            return new VariableRatePrescription(asb.UserDBInfo);
        }
    }
}
