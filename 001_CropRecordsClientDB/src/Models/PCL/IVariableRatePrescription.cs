using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate prescription.
    /// </summary>
    public interface IVariableRatePrescription
    {
        Guid VariableRatePrescriptionID { get; set; }
    }
}
