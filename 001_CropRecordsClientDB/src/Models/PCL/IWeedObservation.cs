namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A weed observation row.
    /// </summary>
    public interface IWeedObservation
    {
    }
}
