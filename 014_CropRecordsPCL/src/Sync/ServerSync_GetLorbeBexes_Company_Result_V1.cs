/*
 * Company name and ID pair, the same shape as the viewer entry but a separate class.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_GetLorbeBexes_Company_Result_V1
{
	[JsonProperty]
	public string CompanyName { get; set; } = "";
	[JsonProperty]
	public Guid CompanyID { get; set; } = Guid.Empty;
}
