/*
 * Map record with created, updated and activity dates, three progress flags and a Statistics
 * string; ServerSync_ElnoRex_MapWithCrop_V1 extends it.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_Map_V1
{
	[JsonProperty]
	public Guid ElnoRexMapID { get; set; } = Guid.Empty;
	/// <summary>
	/// All four dates default to DateTime.MinValue, so an unset date compares earlier than any real
	/// one.
	/// </summary>
	[JsonProperty]
	public DateTime CreatedDate { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public DateTime UpdatedDate { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public DateTime ActivityDateStart { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public DateTime ActivityDateEnd { get; set; } = DateTime.MinValue;
	[JsonProperty]
	public bool Processed { get; set; } = false;
	[JsonProperty]
	public bool MapsGenerated { get; set; } = false;
	[JsonProperty]
	public bool Merged { get; set; } = false;
	[JsonProperty]
	public string Statistics { get; set; } = string.Empty;
}
