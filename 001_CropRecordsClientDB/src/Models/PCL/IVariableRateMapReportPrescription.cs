namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A prescription of a variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReportPrescription
    {
    }
}
