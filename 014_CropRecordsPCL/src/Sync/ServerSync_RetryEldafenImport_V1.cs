/*
 * Request and result for retrying an Eldafen samples import, keyed by company and
 * CompanyEldafenSamplesExportID. The result reports the sampling year, ExportDateTicks, progress
 * flags, imported and failed counts, Eldafen status text and two JSON payloads held as strings.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_RetryEldafenImportRequest_V1
	{
		[JsonProperty]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public System.Guid CompanyEldafenSamplesExportID { get; set; } = System.Guid.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_RetryEldafenImportResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public int SamplingYear { get; set; }
        [JsonProperty]
        public long ExportDateTicks { get; set; }

        [JsonProperty]
        public bool Downloaded { get; set; }
        [JsonProperty]
        public bool Processed { get; set; }
        [JsonProperty]
        public bool ActionRequired { get; set; }

        [JsonProperty]
        public int NumberImported { get; set; }
        [JsonProperty]
        public int NumberFailed { get; set; }

        [JsonProperty]
        public System.Guid CompanyEldafenSamplesExportID { get; set; } = System.Guid.Empty;

        [JsonProperty]
        public string ExportID { get; set; } = "";
        [JsonProperty]
        public string EldafenExportStatus { get; set; } = "";
        [JsonProperty]
        public string EldafenExportStatusMessage { get; set; } = "";

        /// <summary>
        /// ResultsJson and FailedItemsJson are plain strings, so Json.NET writes them as escaped
        /// text inside the outer object, and a reader must parse them a second time.
        /// </summary>
        [JsonProperty]
        public string ResultsJson { get; set; } = "";

        [JsonProperty]
        public string FailedItemsJson { get; set; } = "";
    }
}
