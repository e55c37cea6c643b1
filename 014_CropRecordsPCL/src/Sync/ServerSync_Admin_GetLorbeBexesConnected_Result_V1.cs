/*
 * Admin reply listing LorbeBexes as plain strings; the list starts empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetLorbeBexesConnected_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<string> LorbeBexes { get; set; } = [];

}
