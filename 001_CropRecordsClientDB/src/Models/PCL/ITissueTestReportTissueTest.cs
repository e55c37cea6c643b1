namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A tissue test of a tissue test report.
    /// </summary>
    public interface ITissueTestReportTissueTest
    {
    }
}
