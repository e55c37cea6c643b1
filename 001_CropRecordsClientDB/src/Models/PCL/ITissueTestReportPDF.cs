namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A PDF of a tissue test report.
    /// </summary>
    public interface ITissueTestReportPDF
    {
    }
}
