/*
 * Request and result for editing a consultant group, both carrying CompanyID, CompanyName and
 * VRExpiry, with the result mirroring the request's three fields.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_EditConsultantGroup_Request_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;
		[JsonProperty]
		public string CompanyName { get; set; } = "";
		/// <summary>
		/// VRExpiry is a plain long with no initializer, so an unset value serializes as 0.
		/// </summary>
		[JsonProperty]
		public long VRExpiry { get; set; }
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_EditConsultantGroup_Result_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;
		[JsonProperty]
		public string CompanyName { get; set; } = "";
		[JsonProperty]
		public long VRExpiry { get; set; }
	}
}
