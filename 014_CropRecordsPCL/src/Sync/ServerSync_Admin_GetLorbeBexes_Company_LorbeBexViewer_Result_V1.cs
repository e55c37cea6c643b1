/*
 * One viewer company of a LorbeBex, held in the LorbeBexViewers list of the admin LorbeBex entry.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetLorbeBexes_Company_LorbeBexViewer_Result_V1
{
	[JsonProperty]
	public string CompanyName { get; set; } = "";
	[JsonProperty]
	public Guid CompanyID { get; set; } = Guid.Empty;
}
