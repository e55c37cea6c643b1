namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A default layer of a variable-rate map.
    /// </summary>
    public interface IVariableRateLayerDefault
    {
    }
}
