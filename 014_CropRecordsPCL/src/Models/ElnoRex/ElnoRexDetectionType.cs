/*
 * Describes a detection type by id, shape key, names and description, with deleted and crop flags;
 * DetectionTypeName is the only property given no default value.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexDetectionType
{
    public Guid ElnoRexDetectionTypeId { get; set; } = Guid.Empty;
    public string ShapeKey { get; set; } = @"";
    public string DetectionTypeName { get; set; }
    public string DisplayName { get; set; } = @"";
    public string Description { get; set; } = @"";
    public bool Deleted { get; set; }
    public bool IsCrop { get; set; }
}
