/*
 * Holds an AI model's settings: file path, linked detection type id, description, active and
 * uploaded flags, and model type.
 */
using CropRecordsPCL.Enums;

namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexAiModel
{
    public string? ModelPath { get; set; }
    public Guid ElnoRexDetectionTypeId { get; set; }
    public string? Description { get; set; }
    public bool Active { get; set; }
    public bool Uploaded { get; set; }
    public ElnoRexAiModelType AiModelType { get; set; }
}
