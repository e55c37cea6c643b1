/*
 * Wire shapes for a company's scouting acres. The request uses the same company and
 * two-date-triple layout as the invoicing-acres request. The result returns address entries of the
 * shared address type and a list of per-farm scouting acre values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Request_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty]
		public int Year1 { get; set; } = 0;
		[JsonProperty]
		public int Month1 { get; set; } = 0;
		[JsonProperty]
		public int Day1 { get; set; } = 0;

		[JsonProperty]
		public int Year2 { get; set; } = 0;
		[JsonProperty]
		public int Month2 { get; set; } = 0;
		[JsonProperty]
		public int Day2 { get; set; } = 0;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Result_V1
	{
		[JsonProperty]
		public bool Success { get; set; }

		[JsonProperty]
		public bool Errors { get; set; }

		/// <summary>
		/// Addresses and Farms start as empty lists, so an empty result serializes them as empty
		/// arrays rather than null.
		/// </summary>
		[JsonProperty]
		public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1> Addresses { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1>();

		[JsonProperty]
		public List<ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Farm_Result_V1> Farms { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Farm_Result_V1>();

		[JsonProperty]
		public string ErrorMessage { get; set; } = "";
	}

	/// <summary>
	/// One farm entry: a name and a single ScoutingAcres double.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Farm_Result_V1
	{
		[JsonProperty]
		public string FarmName { get; set; } = "";

		[JsonProperty]
		public double ScoutingAcres { get; set; }
	}
}
