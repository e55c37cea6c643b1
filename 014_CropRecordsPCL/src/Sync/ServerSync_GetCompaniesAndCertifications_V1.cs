/*
 * Request and reply for fetching several companies' certifications in one call. The request lists
 * company or farm IDs, and the reply holds a Success flag and a list of
 * ServerSync_GetCompanyCertificationsResult_V1 results.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompaniesAndCertificationsRequest_V1
	{
		/// <summary>
		/// Starts as an empty list, so an unfilled request serializes as [] rather than null.
		/// </summary>
		[JsonProperty()]
		public List<Guid> CompanyOrFarmIDs { get; set; } = new List<Guid>();
	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompaniesAndCertificationsResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;
		[JsonProperty()]
		public List<ServerSync_GetCompanyCertificationsResult_V1> CompaniesAndCertifications { get; set; } = new List<ServerSync_GetCompanyCertificationsResult_V1>();
	}
#pragma warning restore CS1591, SYSLIB0050
}
