namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A default yield of a variable-rate map.
    /// </summary>
    public interface IVariableRateYieldDefault
    {
    }
}
