namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The stored values of a variable-rate map report prescription.
    /// </summary>
    public interface IVariableRateMapReportPrescriptionProperties
    {
    }
}
