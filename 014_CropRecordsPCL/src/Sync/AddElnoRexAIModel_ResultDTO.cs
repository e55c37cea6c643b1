/*
 * Reply to adding an AI model: a success flag and a PreSignedURL string.
 */
namespace CropRecordsPCL.Sync;


public class AddElnoRexAIModel_ResultDTO
{
	public bool Success { get; set; } = false;
	public string PreSignedURL { get; set; } = string.Empty;
}
