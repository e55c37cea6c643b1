/*
 * Request and reply for listing a company's imports. The request sends CompanyID, a MaxImports
 * value and an InitiateAandLDownload flag. The reply carries a Success flag, a Status text and one
 * ServerSync_GetCompanyAandLImportsResult_Import_V1 per import. Only members marked [JsonProperty]
 * are serialized.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLImportsRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// 0 unless the caller sets it; the flag below is false unless set.
		/// </summary>
		[JsonProperty()]
		public int MaxImports { get; set; } = 0;
		[JsonProperty()]
		public bool InitiateAandLDownload { get; set; } = false;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLImportsResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;

		[JsonProperty()]
		public string Status { get; set; } = "";

		/// <summary>
		/// Starts empty, so a reply with no entries serializes as [] and not as null, unless the
		/// list is reassigned.
		/// </summary>
		[JsonProperty()]
		public List<ServerSync_GetCompanyAandLImportsResult_Import_V1> Imports { get; set; } = new List<ServerSync_GetCompanyAandLImportsResult_Import_V1>();


	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLImportsResult_Import_V1
	{
		[JsonProperty()]
		public System.Guid CompanyAandLSamplesImportID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// Dates are long tick counts that default to 0.
		/// </summary>
		[JsonProperty()]
		public long ImportDateTicks { get; set; } = 0;
		[JsonProperty()]
		public long ReportDateTicks { get; set; } = 0;
		/// <summary>
		/// ReportNo has no initializer, so it is null unless set.
		/// </summary>
		[JsonProperty()]
		public string ReportNo { get; set; }
		[JsonProperty()]
		public bool Processed { get; set; }
		[JsonProperty()]
		public bool ActionRequired { get; set; }
		/// <summary>
		/// Counts are long here, while the details reply uses int for the same names.
		/// </summary>
		[JsonProperty()]
		public long NumberImported { get; set; }
		[JsonProperty()]
		public long NumberFailed{ get; set; }
		[JsonProperty()]
		public bool Downloaded { get; set; }
	}

#pragma warning restore CS1591, SYSLIB0050
}
