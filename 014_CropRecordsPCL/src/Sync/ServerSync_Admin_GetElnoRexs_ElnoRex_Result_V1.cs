/*
 * One ElnoRex entry, used both in the admin list reply and as the stored entry in
 * ServerSync_Admin_EditElnoRex_Result_V1. Opt-out mode serializes every public property under its
 * own name.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1
{
	[JsonProperty]
	public string ElnoRexName { get; set; } = "";
	[JsonProperty]
	public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string OwnedByCompany { get; set; } = "";
	[JsonProperty]
	public string Notes { get; set; } = "";
	/// <summary>
	/// Latitude and longitude default to 0, which is a real coordinate, so a default cannot be told
	/// apart from a reading there.
	/// </summary>
	[JsonProperty]
	public double Latitude { get; set; } = 0;
	[JsonProperty]
	public double Longitude { get; set; } = 0;
	[JsonProperty]
	public string LandLocation { get; set; } = "";
	[JsonProperty]
	public string Country { get; set; } = "";
	[JsonProperty]
	public string State { get; set; } = "";
	[JsonProperty]
	public string City { get; set; } = "";
	/// <summary>
	/// Zero ticks equals DateTime.MinValue, so an unset value reads as that date.
	/// </summary>
	[JsonProperty]
	public long LastKnownDateTicks { get; set; } = 0;
	[JsonProperty]
	public string LegalFieldBoundaryWKT { get; set; } = "";
	[JsonProperty]
	public bool Enabled { get; set; }
	[JsonProperty]
	public bool Archived { get; set; } = false;
	[JsonProperty]
	public int AverageSeedingDateMonth { get; set; } = 0;
	[JsonProperty]
	public int AverageSeedingDateDay { get; set; } = 0;
	[JsonProperty]
	public int DaysUntilFiftyPercentCover { get; set; } = 0;
}
