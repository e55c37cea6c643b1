/*
 * Request and result shapes for adding a consultant group, serialized by Json.NET in opt-in mode,
 * so only members marked JsonProperty are written or read. Every string starts as an empty string
 * rather than null, so an unassigned text field is sent as an empty value.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_AddConsultantGroup_Request_V1
	{
		[JsonProperty]
		public bool AddTestFarm { get; set; }

		[JsonProperty]
		public string CompanyName { get; set; } = "";
		[JsonProperty]
		public string CompanyDescription { get; set; } = "";
		[JsonProperty]
		public string CompanyWebsite { get; set; } = "";
		[JsonProperty]
		public string Country { get; set; } = "";
		[JsonProperty]
		public string Province { get; set; } = "";
		[JsonProperty]
		public string City { get; set; } = "";
		[JsonProperty]
		public string TestFarmName { get; set; } = "";
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_AddConsultantGroup_Result_V1
	{
		/// <summary>
		/// Each flag is an independent bool defaulting to false, so a reader checks Success, the
		/// named failure flags and Errors separately.
		/// </summary>
		[JsonProperty]
		public bool Success { get; set; }

		[JsonProperty]
		public bool ConsultantGroupNameNotAvailable { get; set; }
		[JsonProperty]
		public bool MissingFields { get; set; }
		[JsonProperty]
		public bool InvalidConsultantGroupName { get; set; }

		[JsonProperty]
		public bool Errors { get; set; }
		[JsonProperty]
		public string ErrorMessage { get; set; } = "";
	}
}
