/*
 * Its six properties repeat, by name and type, fields of
 * ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1, so a listed entry can fill it directly.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

/// <summary>
/// Edit request for one camera, matched by ElnoRexName.
/// </summary>
[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_EditElnoRex_Request_V1
{
	[JsonProperty]
	public string ElnoRexName { get; set; } = "";
	[JsonProperty]
	public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
	[JsonProperty]
	public string Notes { get; set; } = "";
	/// <summary>
	/// Zero lies outside the valid month and day ranges, so an unset pair never forms a real date.
	/// </summary>
	[JsonProperty]
	public int AverageSeedingDateMonth { get; set; } = 0;
	[JsonProperty]
	public int AverageSeedingDateDay { get; set; } = 0;
	[JsonProperty]
	public int DaysUntilFiftyPercentCover { get; set; } = 0;
}
