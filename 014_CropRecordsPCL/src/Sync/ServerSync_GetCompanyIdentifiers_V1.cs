/*
 * Request by CompanyID, and a reply listing that company's identifiers as pairs of a Guid and a
 * code string.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyIdentifiersRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyIdentifiersResult_V1
	{
		/// <summary>
		/// Starts empty, not null.
		/// </summary>
		[JsonProperty()]
		public List<ServerSync_GetCompanyIdentifiers_ID_V1> CompanyIdentifiers { get; set; } = new List<ServerSync_GetCompanyIdentifiers_ID_V1>();
	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyIdentifiers_ID_V1
	{
		/// <summary>
		/// With no parameterless constructor, Newtonsoft deserializes each entry through this one.
		/// It binds companyIdentifier and identifierCode to the JSON names CompanyIdentifier and
		/// IdentifierCode without regard to case.
		/// </summary>
		public ServerSync_GetCompanyIdentifiers_ID_V1(Guid companyIdentifier, string identifierCode)
		{
			this.CompanyIdentifier = companyIdentifier;
			this.IdentifierCode = identifierCode;
		}
		[JsonProperty()]
		public System.Guid CompanyIdentifier { get; set; }
		[JsonProperty()]
		public string IdentifierCode { get; set; }

	}
#pragma warning restore CS1591, SYSLIB0050
}
