using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


/// <summary>
/// Result of a box edit; LorbeBex carries the box as stored after the edit.
/// </summary>
[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_EditLorbeBex_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 LorbeBex { get; set; } = null!;
}
