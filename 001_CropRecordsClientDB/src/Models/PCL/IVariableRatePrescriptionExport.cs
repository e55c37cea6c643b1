namespace CropRecordsPCL.Models
{
    /// <summary>
    /// An export of a variable-rate prescription.
    /// </summary>
    public interface IVariableRatePrescriptionExport
    {
    }
}
