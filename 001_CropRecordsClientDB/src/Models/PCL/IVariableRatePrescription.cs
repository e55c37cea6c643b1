namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate prescription.
    /// </summary>
    public interface IVariableRatePrescription
    {
    }
}
