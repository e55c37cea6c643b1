/*
 * Request and result for retrying an AandL samples import. The request names the company and the
 * CompanyAandLSamplesImportID to retry. The result reports the import's state, two tick values,
 * counts and two JSON payloads held as strings.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_RetryAandLImportRequest_V1
	{
		[JsonProperty]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid CompanyAandLSamplesImportID { get; set; } = System.Guid.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_RetryAandLImportResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public long ImportDateTicks { get; set; }
        [JsonProperty]
        public long ReportDateTicks { get; set; }
        /// <summary>
        /// ReportNo is the only string here with no initializer, so it stays null unless assigned,
        /// and Json.NET writes it as null by default.
        /// </summary>
        [JsonProperty]
        public string ReportNo { get; set; }

        [JsonProperty]
        public bool Processed { get; set; }
        [JsonProperty]
        public bool ActionRequired { get; set; }

        [JsonProperty]
        public int NumberImported { get; set; }
        [JsonProperty]
        public int NumberFailed { get; set; }

        [JsonProperty]
        public System.Guid CompanyAandLSamplesImportID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string ResultsJson { get; set; } = "";

        [JsonProperty]
        public string FailedItemsJson { get; set; } = "";
    }
}
