/*
 * Admin reply to the add request, carrying only a Success flag.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_AddElnoRexs_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
}
