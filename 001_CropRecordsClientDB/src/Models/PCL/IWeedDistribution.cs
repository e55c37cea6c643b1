namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A weed distribution row.
    /// </summary>
    public interface IWeedDistribution
    {
    }
}
