/*
 * Request and result for editing a company address; the request adds a Delete flag, and both sides
 * reuse the shared address type.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_EditConsultantGroupAddress_Request_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty]
		public bool Delete { get; set; }

		/// <summary>
		/// That type's ShouldSerialize methods leave unassigned fields out of the JSON, so a
		/// partial address can be sent.
		/// </summary>
		[JsonProperty]
		public ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 CompanyAddress { get; set; }
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_EditConsultantGroupAddress_Result_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty]
		public ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 CompanyAddress { get; set; }
	}
}
