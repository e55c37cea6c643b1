/*
 * Holds one soil analysis record with every value kept as text. Newtonsoft serializes only the
 * members marked [JsonProperty]. The constructor sets each string to empty and gives the two
 * arrays three empty entries each.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using OneOf.Types;

namespace CropRecordsPCL.Models
{
	// Helper class to store VRMR Soil Analysis data

	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class VRMRSoilAnalysis
	{
		[JsonProperty]
		public string? FieldArea { get; set; }
		[JsonProperty]
		public string? PercentOfField { get; set; }
		
		/// <summary>
		/// The constructor sizes this array and N to three entries each.
		/// </summary>
		[JsonProperty]
		public string[] NYears { get; set; }
		
		[JsonProperty]
		public string[] N { get; set; }
		
		[JsonProperty]
		public string? OMPercent { get; set; }
		[JsonProperty]
		public string? pH { get; set; }
		[JsonProperty]
		public string? P { get; set; }
		[JsonProperty]
		public string? K { get; set; }
		[JsonProperty]
		public string? S { get; set; }
		[JsonProperty]
		public string? Cl { get; set; }
		[JsonProperty]
		public string? Zn { get; set; }
		[JsonProperty]
		public string? Cu { get; set; }
		[JsonProperty]
		public string? B { get; set; }
		[JsonProperty]
		public string? Texture { get; set; }
		[JsonProperty]
		public string? Salinity { get; set; }
		[JsonProperty]
		public string? EffectiveDate { get; set; }

		/// <summary>
		/// Every property starts as an empty string rather than null, so code reading a new
		/// instance needs no null checks.
		/// </summary>
		public VRMRSoilAnalysis()
		{
			FieldArea = "";
			PercentOfField = "";

			NYears = new string[3];
			N = new string[3];

			// Fills each array slot with an empty string so no entry is null.
			for (int i = 0; i < 3; i++)
			{
				NYears[i] = "";
				N[i] = "";
			}

			OMPercent = "";
			pH = "";
			P = "";
			K = "";
			S = "";
			Cl = "";
			Zn = "";
			Cu = "";
			B = "";
			Texture = "";
			Salinity = "";
			EffectiveDate = "";
		}
	}

}
