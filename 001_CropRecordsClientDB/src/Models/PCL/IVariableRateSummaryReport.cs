namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate summary report.
    /// </summary>
    public interface IVariableRateSummaryReport
    {
    }
}
