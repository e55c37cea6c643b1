/*
 * Links a crop id and an AI model string to a detection type and shape key, and flags entries that
 * are crop types.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexCropAiModelRecord
{
    public Guid CropAIModelId { get; set; }
    public string? AIModel { get; set; }
    public Guid CropId { get; set; }
    public string? DetectionType { get; set; }
    public string? ShapeKey { get; set; }
    public bool IsCropType { get; set; }
}
