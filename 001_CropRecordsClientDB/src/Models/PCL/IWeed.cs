namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A weed row.
    /// </summary>
    public interface IWeed
    {
    }
}
