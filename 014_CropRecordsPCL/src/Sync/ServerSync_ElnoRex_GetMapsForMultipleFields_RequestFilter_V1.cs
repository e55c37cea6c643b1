/*
 * Map filter over several fields at once; the dates default to the full DateTime range, FieldIds
 * starts empty and FetchCrop starts true.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetMapsForMultipleFields_RequestFilter_V1
{
	[JsonProperty]
	public DateTime StartDate { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public DateTime EndDate { get; set; } = DateTime.MaxValue;
	[JsonProperty]
	public List<Guid> FieldIds { get; set; } = [];
	[JsonProperty]
	public bool FetchCrop { get; set; } = true;
}
