/*
 * Request by CompanyID, and a reply with a Success flag, an Active flag, a Username and an
 * ErrorEmail for that company's settings.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLSettingsRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
	}


	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLSettingsResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;
		[JsonProperty()]
		public bool Active { get; set; }
		/// <summary>
		/// Both strings default to empty rather than null.
		/// </summary>
		[JsonProperty()]
		public string Username { get; set; } = "";
		[JsonProperty()]
		public string ErrorEmail { get; set; } = "";
	}


#pragma warning restore CS1591, SYSLIB0050
}
