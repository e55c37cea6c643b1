namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A file of a variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReportFile
    {
    }
}
