/*
 * Reply grouping map lists under Guid keys; Json.NET writes those keys as GUID strings in the JSON
 * object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetMapsForMultipleFields_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public Dictionary<Guid, List<ServerSync_ElnoRex_MapWithCrop_V1>> Maps { get; set; } = [];
}
