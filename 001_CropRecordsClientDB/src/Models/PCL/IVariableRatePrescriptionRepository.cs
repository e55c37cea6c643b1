using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Loads and creates variable-rate prescriptions.
    /// </summary>
    public interface IVariableRatePrescriptionRepository
    {
        IVariableRatePrescription GetByID(Guid id);
        IVariableRatePrescription CreateNew();
    }
}
