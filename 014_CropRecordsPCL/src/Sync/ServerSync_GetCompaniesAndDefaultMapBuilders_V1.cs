/*
 * Request by CompanyID, and a reply that pairs company and contact records as Tuple entries using
 * the two small types below. Only members marked [JsonProperty] are serialized.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompaniesAndDefaultMapBuildersRequest_V1
	{
		[JsonProperty()]
		public Guid CompanyID { get; set; }
	}
	
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompaniesAndDefaultMapBuildersResult_V1
	{
		/// <summary>
		/// Newtonsoft writes each Tuple as an object with Item1 (the company) and Item2 (the
		/// contact). The list has no initializer, so it is null until assigned.
		/// </summary>
		[JsonProperty()]
		public List<Tuple<ServerSync_GetCompaniesAndDefaultMapBuilders_Company_V1, ServerSync_GetCompaniesAndDefaultMapBuilders_Contact_V1>> CompaniesAndDefaultMapBuilders { get; set; }

	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompaniesAndDefaultMapBuilders_Company_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; }
		[JsonProperty()]
		public string CompanyName { get; set; }
	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompaniesAndDefaultMapBuilders_Contact_V1
	{
		[JsonProperty()]
		public System.Guid ContactID { get; set; }
		[JsonProperty()]
		public string FirstName { get; set; }
		[JsonProperty()]
		public string LastName { get; set; }
	}


#pragma warning restore CS1591, SYSLIB0050
}
