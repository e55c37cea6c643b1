/*
 * Request and reply for the details of one export, identified by CompanyID and
 * CompanyEldafenSamplesExportID. The reply mirrors an entry of the exports list: SamplingYear, a
 * tick-count export date, status flags, counts, ExportID and status text. It adds the results and
 * failed items as raw JSON strings. Only members marked [JsonProperty] are serialized.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyEldafenExportDetailsRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
		[JsonProperty()]
		public System.Guid CompanyEldafenSamplesExportID { get; set; } = System.Guid.Empty;
	}


	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyEldafenExportDetailsResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;
		[JsonProperty()]
		public System.Guid CompanyEldafenSamplesExportID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// SamplingYear is 0 unless set, and the export date is a long tick count that is also 0
		/// unless set.
		/// </summary>
		[JsonProperty()]
		public int SamplingYear { get; set; } = 0;
		[JsonProperty()]
		public long ExportDateTicks { get; set; } = 0;
		[JsonProperty()]
		public bool Downloaded { get; set; }
		[JsonProperty()]
		public bool Processed { get; set; }
		[JsonProperty()]
		public bool ActionRequired { get; set; }
		/// <summary>
		/// Counts are int here but long in ServerSync_GetCompanyEldafenExportsResult_Export_V1.
		/// </summary>
		[JsonProperty()]
		public int NumberImported { get; set; }
		[JsonProperty()]
		public int NumberFailed { get; set; }
		[JsonProperty()]
		public string ExportID { get; set; } = "";
		[JsonProperty()]
		public string EldafenExportStatus { get; set; } = "";
		[JsonProperty()]
		public string EldafenExportStatusMessage { get; set; } = "";
		/// <summary>
		/// The nested JSON is carried as plain strings that default to empty, so any parsing
		/// happens after this object is read.
		/// </summary>
		[JsonProperty()]
		public string ResultsJson { get; set;} = "";
		[JsonProperty()]
		public string FailedItemsJson { get; set; } = "";
	}



#pragma warning restore CS1591, SYSLIB0050
}
