/*
 * One company entry, a name plus an ID, sent beside the ElnoRex list in
 * ServerSync_Admin_GetElnoRexs_Result_V1.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetElnoRexs_Company_Result_V1
{
	[JsonProperty]
	public string CompanyName { get; set; } = "";
	[JsonProperty]
	public Guid CompanyID { get; set; } = Guid.Empty;
}
