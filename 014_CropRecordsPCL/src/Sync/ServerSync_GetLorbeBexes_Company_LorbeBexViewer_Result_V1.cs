/*
 * Viewer company entry for the non-admin LorbeBex listing: a name and an ID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_GetLorbeBexes_Company_LorbeBexViewer_Result_V1
{
	[JsonProperty]
	public string CompanyName { get; set; } = "";
	[JsonProperty]
	public Guid CompanyID { get; set; } = Guid.Empty;
}
