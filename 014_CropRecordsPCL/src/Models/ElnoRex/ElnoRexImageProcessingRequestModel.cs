namespace CropRecordsPCL.Models.ElnoRex;

/// <summary>
/// AiModelType is a string here, not the ElnoRexAiModelType enum, and has no default.
/// </summary>
public class ElnoRexImageProcessingRequestModel
{
    public Guid ElnoRexImageProcessingRequestId { get; set; }
    public Guid ElnoRexImageId { get; set; }
    public DateTime TimeStamp { get; set; }
    public bool Completed { get; set; }
    public bool Errors { get; set; }
    public string? RequestJson { get; set; }
    public string? ResultJson  { get; set; }
    public string? Tag  { get; set; }
    public string AiModelType { get; set; }
    public bool InsufficientInput { get; set; }
}
