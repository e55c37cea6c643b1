namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A sample name of a tissue test.
    /// </summary>
    public interface ITissueTestSampleName
    {
    }
}
