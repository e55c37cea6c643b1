/*
 * Request for one company or farm by ID, and a reply with a Success flag, the company's ID and
 * name, and its certifications. Each ServerSync_Certification_V1 holds a type, a category,
 * agreement text, the certifying user and two dates. The batch reply
 * ServerSync_GetCompaniesAndCertificationsResult_V1 lists results of this same type.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyCertificationsRequest_V1
	{
		/// <summary>
		/// Guid.Empty unless the caller sets it.
		/// </summary>
		[JsonProperty()]
		public System.Guid CompanyOrFarmID { get; set; } = System.Guid.Empty;
	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyCertificationsResult_V1
	{ 
		[JsonProperty()]
		public bool Success { get; set; } = false;
		[JsonProperty()]
		public Guid CompanyID { get; set; } = Guid.Empty;
		/// <summary>
		/// String fields default to string.Empty, so they serialize as "" rather than null.
		/// </summary>
		[JsonProperty()]
		public string CompanyName { get; set; } = string.Empty;
		[JsonProperty()]
		public List<ServerSync_Certification_V1> CompanyCertifications { get; set; } = new List<ServerSync_Certification_V1>();
	}
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_Certification_V1
	{
		[JsonProperty()]
		public string CertificationType { get; set; } = string.Empty;
		[JsonProperty()]
		public string CertificationCategory { get; set; } = string.Empty;
		[JsonProperty()]
		public string Agreement { get; set; } = string.Empty;

		/// <summary>
		/// Guid.Empty when no certifying user has been set.
		/// </summary>
		[JsonProperty()]
		public System.Guid CertifiedByUserID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// Both dates default to DateTime.MinValue, so an unset date serializes as the earliest
		/// DateTime rather than as null.
		/// </summary>
		[JsonProperty()]
		public DateTime CertificationDate { get; set; } = DateTime.MinValue;
		[JsonProperty()]
		public DateTime ExpiryDate { get; set; } = DateTime.MinValue;
	}

#pragma warning restore CS1591, SYSLIB0050
}
