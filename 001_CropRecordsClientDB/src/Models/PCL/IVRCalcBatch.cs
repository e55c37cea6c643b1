namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A batch of variable-rate calculations.
    /// </summary>
    public interface IVRCalcBatch
    {
    }
}
