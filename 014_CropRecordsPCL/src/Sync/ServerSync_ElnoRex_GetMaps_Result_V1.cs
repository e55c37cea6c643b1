/*
 * Map reply for one filter: Success plus ServerSync_ElnoRex_Map_V1 entries, an empty list by
 * default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetMaps_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<ServerSync_ElnoRex_Map_V1> Maps { get; set; } = [];
}
