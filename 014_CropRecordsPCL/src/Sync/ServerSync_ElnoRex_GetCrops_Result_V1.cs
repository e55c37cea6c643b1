/*
 * Crop list reply: a Success flag and ServerSync_ElnoRex_Crops_Result_V1 entries, an empty list by
 * default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;



[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetCrops_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<ServerSync_ElnoRex_Crops_Result_V1> ElnoRexCrops { get; set; } = [];
}
