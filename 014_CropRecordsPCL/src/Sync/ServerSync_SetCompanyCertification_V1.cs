/*
 * Request and result for setting a certification on a company or farm, identified by a single
 * CompanyOrFarmID; the result reports only Success.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_SetCompanyCertificationRequest_V1
	{
		[JsonProperty]
		public System.Guid CompanyOrFarmID { get; set; } = System.Guid.Empty;

		[JsonProperty]
		public string CertificationType { get; set; } = string.Empty;
		[JsonProperty]
		public string CertificationCategory { get; set; } = string.Empty;
		[JsonProperty]
		public string Agreement { get; set; } = string.Empty;

		/// <summary>
		/// Both dates default to DateTime.MinValue, which is what gets sent when a caller leaves
		/// them unset.
		/// </summary>
		[JsonProperty]
		public DateTime CertificationDate { get; set; } = DateTime.MinValue;
		[JsonProperty]
		public DateTime ExpiryDate { get; set; } = DateTime.MinValue;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_SetCompanyCertificationResult_V1
	{
		[JsonProperty]
		public bool Success { get; set; }
	}
}
