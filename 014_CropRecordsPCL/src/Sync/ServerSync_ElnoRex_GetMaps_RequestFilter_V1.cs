/*
 * Single-field map filter; FieldID defaults to Guid.Empty and the dates to the full DateTime
 * range.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetMaps_RequestFilter_V1
{
	[JsonProperty]
	public DateTime StartDate { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public DateTime EndDate { get; set; } = DateTime.MaxValue;
	[JsonProperty]
	public Guid FieldID { get; set; } = Guid.Empty;
}
