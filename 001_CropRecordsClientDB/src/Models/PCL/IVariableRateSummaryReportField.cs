namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A field of a variable-rate summary report.
    /// </summary>
    public interface IVariableRateSummaryReportField
    {
        IField IField { get; set; }
    }
}
