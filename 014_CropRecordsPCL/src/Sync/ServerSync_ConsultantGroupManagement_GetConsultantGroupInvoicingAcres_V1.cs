/*
 * Wire shapes for fetching invoicing acres for a company. The request names the company and two
 * date triples, Year1/Month1/Day1 and Year2/Month2/Day2. The result returns the company name, one
 * entry per field with its acre figures, and three pricing values. Field entries are a separate
 * opt-in class, so Json.NET serializes them through their own JsonProperty marks.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Request_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;

		/// <summary>
		/// Each date part is its own int defaulting to 0, so an unset part is sent as 0 rather than
		/// left out.
		/// </summary>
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
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Result_V1
	{
		[JsonProperty]
		public bool Success { get; set; }

		[JsonProperty]
		public bool Errors { get; set; }

		[JsonProperty]
		public string CompanyName { get; set; } = "";

		/// <summary>
		/// Fields starts as an empty list, so a freshly built result with no fields serializes as
		/// an empty array and can be iterated without a null check.
		/// </summary>
		[JsonProperty]
		public List<ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Field_Result_V1> Fields { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Field_Result_V1>();

		[JsonProperty]
		public double ScoutingAcresPricing { get; set; }
		[JsonProperty]
		public double NewVRAcresPricing { get; set; }
		[JsonProperty]
		public double AnnualVRAcresPricing { get; set; }

		[JsonProperty]
		public string ErrorMessage { get; set; } = "";
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Field_Result_V1
	{
		[JsonProperty]
		public string FarmName { get; set; } = "";
		[JsonProperty]
		public string FieldName { get; set; } = "";

		[JsonProperty]
		public double AcresGPS { get; set; }
		[JsonProperty]
		public double AcresNominal { get; set; }

		[JsonProperty]
		public bool Scouting { get; set; }

		[JsonProperty]
		public double ScoutingAcres { get; set; }
		[JsonProperty]
		public double NewVRAcres { get; set; }
		[JsonProperty]
		public double AnnualVRAcres { get; set; }
	}
}
