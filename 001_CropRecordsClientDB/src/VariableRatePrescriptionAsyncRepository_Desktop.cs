/*
 * Serves the variable-rate prescriptions of one crop planting. It builds the planting from the
 * data context's UserDBInfo and wraps its list in an already completed Task.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class VariableRatePrescriptionAsyncRepository_Desktop : IVariableRatePrescriptionAsyncRepository
    {
        private readonly CRDataContext _dataContext;

        public VariableRatePrescriptionAsyncRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public Task<IEnumerable<IVariableRatePrescriptionProperties>> GetForCropPlanting(Guid cropPlantingId)
        {
            // All the work runs synchronously before the Task is returned, so the caller waits on
            // the load even when it awaits.
            var cropPlanting = new CropPlanting(_dataContext.UserDBInfo, cropPlantingId);
            return Task.FromResult<IEnumerable<IVariableRatePrescriptionProperties>>(cropPlanting.VariableRatePrescriptions());
        }
    }
}
