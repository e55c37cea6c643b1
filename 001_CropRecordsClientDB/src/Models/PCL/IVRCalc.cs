namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate calculation row.
    /// </summary>
    public interface IVRCalc
    {
    }
}
