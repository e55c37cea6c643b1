using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


/// <summary>
/// Result of a camera edit; ElnoRex is the camera as stored after the edit.
/// </summary>
[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_EditElnoRex_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 ElnoRex { get; set; } = null!;
}
