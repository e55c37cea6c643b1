/*
 * Request and result for updating a company's Eldafen settings: an Active flag and an APIKey
 * string go out, and only Success comes back.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_UpdateCompanyEldafenSettingsRequest_V1
	{
		[JsonProperty]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;

		[JsonProperty]
		public bool Active { get; set; }

		[JsonProperty]
		public string APIKey { get; set; } = "";
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_UpdateCompanyEldafenSettingsResult_V1
	{
		[JsonProperty]
		public bool Success { get; set; }
	}
}
