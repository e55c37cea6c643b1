/*
 * Request and result for updating a company's AandL settings. The request type, which lacks a
 * Request suffix, carries the Active flag, Username, Password and ErrorEmail. The result echoes
 * CompanyID and CompanyName along with Success and ErrorMessage.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_UpdateCompanyAandLSettings_V1
	{
		[JsonProperty]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;

		[JsonProperty]
		public bool Active { get; set; }

		[JsonProperty]
		public string Username { get; set; } = "";
		[JsonProperty]
		public string Password { get; set; } = "";
		[JsonProperty]
		public string ErrorEmail { get; set; } = "";
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_UpdateCompanyAandLSettingsResult_V1
	{
		[JsonProperty]
		public bool Success { get; set; }

		[JsonProperty]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;

		[JsonProperty]
		public string CompanyName { get; set; } = "";

		[JsonProperty]
		public string ErrorMessage { get; set; } = "";
	}
}
