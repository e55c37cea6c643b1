/*
 * One row pairing a farm and a field with a crop name; IDs default to Guid.Empty and names to
 * empty strings when absent from the JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_FarmFields_Result_V1
{
	[JsonProperty]
	public Guid FarmID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string FarmName { get; set; } = string.Empty;
	[JsonProperty]
	public Guid FieldID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string FieldName { get; set; } = string.Empty;
	[JsonProperty]
	public string CropName { get; set; } = string.Empty;
}
