namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The data of a variable-rate prescription.
    /// </summary>
    public interface IVariableRatePrescription_Data
    {
    }
}
