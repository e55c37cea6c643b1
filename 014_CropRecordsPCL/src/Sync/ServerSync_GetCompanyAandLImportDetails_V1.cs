/*
 * Request and reply for the details of one import, identified by CompanyID and
 * CompanyAandLSamplesImportID. The reply carries much the same fields as an entry of the imports
 * list, and adds the results and failed items as raw JSON strings.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLImportDetailsRequest_V1
	{
		/// <summary>
		/// Both IDs default to Guid.Empty, which is sent as-is if the caller leaves them unset.
		/// </summary>
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
		[JsonProperty()]
		public System.Guid CompanyAandLSamplesImportID { get; set; } = System.Guid.Empty;
	}


	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyAandLImportDetailsResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;
		[JsonProperty()]
		public System.Guid CompanyAandLSamplesImportID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// Dates travel as long tick counts rather than DateTime values, and are 0 when unset.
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
		/// Counts are int here but long in ServerSync_GetCompanyAandLImportsResult_Import_V1.
		/// </summary>
		[JsonProperty()]
		public int NumberImported { get; set; }
		[JsonProperty()]
		public int NumberFailed { get; set; }
		/// <summary>
		/// Kept as strings, so the nested JSON passes through unparsed. Both default to an empty
		/// string, not null.
		/// </summary>
		[JsonProperty()]
		public string ResultsJson { get; set;} = "";
		[JsonProperty()]
		public string FailedItemsJson { get; set; } = "";
	}



#pragma warning restore CS1591, SYSLIB0050
}
