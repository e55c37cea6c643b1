/*
 * Holds one fertilizer's entry within a blend as a sync record: its share of the blend, display
 * text, nutrient values and the percent of each value counted as available. RowID reads and writes
 * BlendFertilizerID, and BlendID links the entry to a blend. Because of the OptIn attribute, only
 * [JsonProperty] members take part in JSON, so RowID itself is never written.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	// blend fertilizer record version 1 class
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_BlendFertilizer_V1 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			get { return this.BlendFertilizerID; }
			set { this.BlendFertilizerID = value; }
		}

		// blend information
		[JsonProperty]
		public Guid BlendFertilizerID { get; set; } = Guid.Empty;
		[JsonProperty]
		public Guid BlendID { get; set; } = Guid.Empty;
		[JsonProperty]
		public String FertilizerName { get; set; } = "";
		[JsonProperty]
		public String Description { get; set; } = "";
		/// <summary>
		/// BlendPercent is numeric here and has no initializer, so it starts at 0; every Double and
		/// Boolean member below likewise starts at 0 or false, while each string has an explicit ""
		/// initializer and never starts null.
		/// </summary>
		[JsonProperty]
		public Double BlendPercent { get; set; }
		[JsonProperty]
		public String ColDescLine1 { get; set; } = "";
		[JsonProperty]
		public String ColDescLine2 { get; set; } = "";
		[JsonProperty]
		public String DefaultUnits { get; set; } = "";
		[JsonProperty]
		public String VRShortName { get; set; } = "";
		[JsonProperty]
		public Double N { get; set; }
		[JsonProperty]
		public Double P { get; set; }
		[JsonProperty]
		public Double K { get; set; }
		[JsonProperty]
		public Double S { get; set; }
		[JsonProperty]
		public Double Cu { get; set; }
		[JsonProperty]
		public Double B { get; set; }
		[JsonProperty]
		public Double Zn { get; set; }
		[JsonProperty]
		public Double Mn { get; set; }
		[JsonProperty]
		public Double Fe { get; set; }
		[JsonProperty]
		public Double Mg { get; set; }
		[JsonProperty]
		public Double Ca { get; set; }
		[JsonProperty]
		public Double CCE { get; set; }
		[JsonProperty]
		public Double OrganicCarbon { get; set; }
		/// <summary>
		/// Each of the thirteen values from N through OrganicCarbon has a matching PercentAvailable
		/// member named after it, and all of them start at 0 unless JSON supplies a value.
		/// </summary>
		[JsonProperty]
		public Double NPercentAvailable { get; set; }
		[JsonProperty]
		public Double PPercentAvailable { get; set; }
		[JsonProperty]
		public Double KPercentAvailable { get; set; }
		[JsonProperty]
		public Double SPercentAvailable { get; set; }
		[JsonProperty]
		public Double CuPercentAvailable { get; set; }
		[JsonProperty]
		public Double BPercentAvailable { get; set; }
		[JsonProperty]
		public Double ZnPercentAvailable { get; set; }
		[JsonProperty]
		public Double MnPercentAvailable { get; set; }
		[JsonProperty]
		public Double FePercentAvailable { get; set; }
		[JsonProperty]
		public Double MgPercentAvailable { get; set; }
		[JsonProperty]
		public Double CaPercentAvailable { get; set; }
		[JsonProperty]
		public Double CCEPercentAvailable { get; set; }
		[JsonProperty]
		public Double OrganicCarbonPercentAvailable { get; set; }
		[JsonProperty]
		public Double GallonsUSPerTonne { get; set; }
		[JsonProperty]
		public Boolean Obsolete { get; set; }
		[JsonProperty]
		public Boolean Liquid { get; set; }
		[JsonProperty]
		public String Packaging { get; set; } = "";
	}
}
