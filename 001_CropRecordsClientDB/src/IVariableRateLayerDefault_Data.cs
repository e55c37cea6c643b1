/*
 * Contract for versioned variable rate layer defaults that serialize to JSON.
 */
namespace CropRecordsClientDB
{
    public interface IVariableRateLayerDefault_Data
    {
        string LayerDefaultVersion { get; set; }
        string ToJson();
    }
}
