using CropRecordsPCL.Models.ElnoRexAIModels;

namespace CropRecordsPCL.Sync;

/// <summary>
/// A camera AI model as the server lists it.
/// </summary>
public class ElnoRexAIModel_DTO : IElnoRexAIModel
{
	public string ModelPath { get; set; } = string.Empty;
	public string Description { get; set; } = string.Empty;
	public bool Active { get; set; }
	public bool Uploaded { get; set; }
	public string AiModelType { get; set; } = string.Empty;
}
