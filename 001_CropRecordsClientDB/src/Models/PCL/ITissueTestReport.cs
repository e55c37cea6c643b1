namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A tissue test report row.
    /// </summary>
    public interface ITissueTestReport
    {
    }
}
