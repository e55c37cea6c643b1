/*
 * One LorbeBex entry for the admin listing, and the type of the stored entry in the edit result.
 * Unlike the non-admin entry, it names the owning company and has no IsViewer flag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1
{
	[JsonProperty]
	public string LorbeBexName { get; set; } = "";
	[JsonProperty]
	public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string OwnedByCompany { get; set; } = "";
	/// <summary>
	/// Starts as an empty list, so an entry with no viewers serializes as an empty array.
	/// </summary>
	[JsonProperty]
	public List<ServerSync_Admin_GetLorbeBexes_Company_LorbeBexViewer_Result_V1> LorbeBexViewers { get; set; } = new();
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
	[JsonProperty]
	public long LastKnownDateTicks { get; set; } = 0;
	[JsonProperty]
	public string LegalFieldBoundaryWKT { get; set; } = "";
}
