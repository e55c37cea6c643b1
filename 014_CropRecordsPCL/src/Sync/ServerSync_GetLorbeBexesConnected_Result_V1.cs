/*
 * Non-admin reply listing connected LorbeBexes as strings, the same shape as the admin version.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_GetLorbeBexesConnected_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<string> LorbeBexes { get; set; } = new();

}
