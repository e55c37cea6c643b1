/*
 * Admin list reply holding ElnoRex entries and a separate company list; both lists start empty
 * rather than null before deserialization fills them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetElnoRexs_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1> ElnoRexs { get; set; } = [];
	[JsonProperty]
	public List<ServerSync_Admin_GetElnoRexs_Company_Result_V1> Companies { get; set; } = new();
}
