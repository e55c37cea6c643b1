/*
 * One LorbeBex entry in the non-admin listing; it carries IsViewer and the viewer companies but
 * lacks the owning-company fields of the admin entry.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_GetLorbeBexes_LorbeBex_Result_V1
{
	[JsonProperty]
	public string LorbeBexName { get; set; } = "";
	[JsonProperty]
	public string Notes { get; set; } = "";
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
	/// Zero ticks equals DateTime.MinValue.
	/// </summary>
	[JsonProperty]
	public long LastKnownDateTicks { get; set; } = 0;
	[JsonProperty]
	public string LegalFieldBoundaryWKT { get; set; } = "";
	/// <summary>
	/// False by default, so an entry whose JSON lacks this key reads as false.
	/// </summary>
	[JsonProperty]
	public bool IsViewer { get; set; } = false;
	[JsonProperty]
	public List<ServerSync_GetLorbeBexes_Company_LorbeBexViewer_Result_V1> LorbeBexViewers { get; set; } = new();
}
