/*
 * Request and reply for listing a company's exports. The request sends CompanyID and a MaxExports
 * value, and the reply returns a Success flag and one
 * ServerSync_GetCompanyEldafenExportsResult_Export_V1 per export. Each entry has the same field
 * names as the details reply, minus Success and the two JSON strings.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyEldafenExportsRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// 0 unless the caller sets it.
		/// </summary>
		[JsonProperty()]
		public int MaxExports { get; set; } = 0;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyEldafenExportsResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;

		/// <summary>
		/// Starts empty, so a reply with no exports serializes as [].
		/// </summary>
		[JsonProperty()]
		public List<ServerSync_GetCompanyEldafenExportsResult_Export_V1> Exports { get; set; } = new List<ServerSync_GetCompanyEldafenExportsResult_Export_V1>();

	
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyEldafenExportsResult_Export_V1
	{
		[JsonProperty()]
		public System.Guid CompanyEldafenSamplesExportID { get; set; } = System.Guid.Empty;
		[JsonProperty()]
		public int SamplingYear { get; set; } = 0;
		/// <summary>
		/// The export date is a long tick count, 0 when unset.
		/// </summary>
		[JsonProperty()]
		public long ExportDateTicks { get; set; } = 0;
		[JsonProperty()]
		public bool Downloaded { get; set; }
		[JsonProperty()]
		public bool Processed { get; set; }
		[JsonProperty()]
		public bool ActionRequired { get; set; }
		/// <summary>
		/// Counts are long here but int in the details reply.
		/// </summary>
		[JsonProperty()]
		public long NumberImported { get; set; }
		[JsonProperty()]
		public long NumberFailed{ get; set; }
		/// <summary>
		/// These strings default to empty rather than null.
		/// </summary>
		[JsonProperty()]
		public string ExportID { get; set; } = "";
		[JsonProperty()]
		public string EldafenExportStatus { get; set; } = "";
		[JsonProperty()]
		public string EldafenExportStatusMessage { get; set; } = "";
	}

#pragma warning restore CS1591, SYSLIB0050
}
