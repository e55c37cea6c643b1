/*
 * Payload for adding an ElnoRex AI model; its strings start empty and both flags start false.
 */
namespace CropRecordsPCL.Sync;


public class AddElnoRexAIModel_RequestDTO
{
	public string ModelPath { get; set; } = string.Empty;
	public string Description { get; set; } = string.Empty;
	public bool Active { get; set; } = false;
	public bool Uploaded { get; set; } = false;
	public string AiModelType { get; set; } = string.Empty;
}
