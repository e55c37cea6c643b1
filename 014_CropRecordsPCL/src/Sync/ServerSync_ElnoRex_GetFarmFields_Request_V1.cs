/*
 * Request by ElnoRex names; ElnoRexNames is null until a caller assigns it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetFarmFields_Request_V1
{
	[JsonProperty]
	public List<string> ElnoRexNames { get; set; } = null!;
}
