/*
 * Farm-field reply: Success plus a list of ServerSync_ElnoRex_FarmFields_Result_V1 rows, empty
 * rather than null by default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;



[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetFarmFields_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<ServerSync_ElnoRex_FarmFields_Result_V1> ElnoRexFarmFields { get; set; } = [];
}
