using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Async variable-rate prescription queries.
    /// </summary>
    public interface IVariableRatePrescriptionAsyncRepository
    {
        /// <summary>
        /// The prescriptions of a crop planting that are not deleted.
        /// </summary>
        Task<IEnumerable<IVariableRatePrescriptionProperties>> GetForCropPlanting(Guid cropPlantingId);
    }
}
