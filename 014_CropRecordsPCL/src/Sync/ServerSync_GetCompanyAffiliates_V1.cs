/*
 * Request by CompanyID, and a reply listing affiliated companies as ID and name pairs.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAffiliatesRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAffiliatesResult_V1
	{
		/// <summary>
		/// Starts empty, not null.
		/// </summary>
		[JsonProperty()]
		public List<ServerSync_GetCompanyAffiliates_Company_V1> CompanyAffiliates { get; set; } = new List<ServerSync_GetCompanyAffiliates_Company_V1>();
	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAffiliates_Company_V1
	{
		/// <summary>
		/// With no parameterless constructor, Newtonsoft builds each entry through this
		/// constructor. It matches companyID and companyName to the JSON names CompanyID and
		/// CompanyName without regard to case.
		/// </summary>
		public ServerSync_GetCompanyAffiliates_Company_V1(Guid companyID, string companyName)
		{
			this.CompanyID = companyID;
			this.CompanyName = companyName;
		}
		[JsonProperty()]
		public System.Guid CompanyID { get; set; }
		[JsonProperty()]
		public string CompanyName { get; set; }

	}
#pragma warning restore CS1591, SYSLIB0050
}
