namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The stored values of a variable-rate prescription.
    /// </summary>
    public interface IVariableRatePrescriptionProperties
    {
    }
}
