/*
 * Request and result for adding a consultant to the company given by CompanyID; opt-in
 * serialization sends only the marked properties, and unset strings default to empty rather than
 * null.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_AddConsultant2_Request_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty]
		public string Email { get; set; } = "";
		[JsonProperty]
		public string FirstName { get; set; } = "";
		[JsonProperty]
		public string LastName { get; set; } = "";
		[JsonProperty]
		public string TimeZone { get; set; } = "";
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_AddConsultant2_Result_V1
	{
		[JsonProperty]
		public bool Success { get; set; }
		[JsonProperty]
		public string ErrorMessage { get; set; } = "";
	}
}
