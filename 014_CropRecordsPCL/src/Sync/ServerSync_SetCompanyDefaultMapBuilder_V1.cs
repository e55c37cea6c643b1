/*
 * Request naming a company and a contact to set as its default map builder, answered by a result
 * holding only Success.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_SetCompanyDefaultMapBuilderRequest_V1
	{
		[JsonProperty]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;

		[JsonProperty]
		public System.Guid ContactID { get; set; } = System.Guid.Empty;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_SetCompanyDefaultMapBuilderResult_V1
	{
		[JsonProperty]
		public bool Success { get; set; }
	}
}
