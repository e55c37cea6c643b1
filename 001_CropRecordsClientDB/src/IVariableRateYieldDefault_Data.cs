/*
 * Contract for versioned variable rate yield defaults that serialize to JSON.
 */
namespace CropRecordsClientDB
{
    public interface IVariableRateYieldDefault_Data
    {
        string YieldDefaultVersion { get; set; }
        string ToJson();
    }
}
