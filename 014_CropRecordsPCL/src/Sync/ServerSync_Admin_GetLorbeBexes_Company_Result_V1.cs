/*
 * Company name and ID pair, the same shape as the viewer type but a separate class.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_GetLorbeBexes_Company_Result_V1
{
	[JsonProperty]
	public string CompanyName { get; set; } = "";
	[JsonProperty]
	public Guid CompanyID { get; set; } = Guid.Empty;
}
