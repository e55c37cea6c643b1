namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A PDF of a variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReportPDF
    {
    }
}
