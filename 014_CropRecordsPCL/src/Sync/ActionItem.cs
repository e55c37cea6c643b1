/*
 * Defines versioned JSON sync records for fertilizer blends and for blends attached to fertility
 * plans. Each class implements ISyncObject by exposing RowID as a view of its own primary Guid,
 * with no storage of its own, so setting either property changes the same value. A later version
 * repeats every field of the earlier one and appends new ones: V2 adds VRShortName and Liquid, and
 * V3 adds FertilizerPctScale. Each constructor gives every field an empty Guid, an empty string,
 * "0", false or a timestamp, and Json.NET builds records through that constructor, so fields
 * missing from incoming JSON keep those starting values.
 */
using System;
using NLog;
using Newtonsoft.Json;


namespace CropRecordsPCL.Sync
{
	/// <summary>
	/// No JsonObject OptIn attribute is applied here, so Json.NET uses its default of serializing
	/// every public property, and RowID is written and read alongside BlendID, always with the same
	/// value.
	/// </summary>
	public class Obj_Blend_V1 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			get { return this.BlendID; }
			set { this.BlendID = value; }
		}

		// blend information
		[JsonProperty]
		public Guid BlendID { get; set; }
		[JsonProperty]
		public Guid FarmID { get; set; }
		[JsonProperty]
		public String Description { get; set; }
		[JsonProperty]
		public Guid FertilizerID1 { get; set; }
		[JsonProperty]
		public Guid FertilizerID2 { get; set; }
		[JsonProperty]
		public Guid FertilizerID3 { get; set; }
		[JsonProperty]
		public Guid FertilizerID4 { get; set; }
		[JsonProperty]
		public Guid FertilizerID5 { get; set; }
		[JsonProperty]
		public Guid FertilizerID6 { get; set; }
		/// <summary>
		/// Percentages are held as text rather than numbers, so any arithmetic on them needs
		/// parsing first, and each one starts as "0" instead of an empty string.
		/// </summary>
		[JsonProperty]
		public String FertilizerPct1 { get; set; }
		[JsonProperty]
		public String FertilizerPct2 { get; set; }
		[JsonProperty]
		public String FertilizerPct3 { get; set; }
		[JsonProperty]
		public String FertilizerPct4 { get; set; }
		[JsonProperty]
		public String FertilizerPct5 { get; set; }
		[JsonProperty]
		public String FertilizerPct6 { get; set; }
		[JsonProperty]
		public String ColDescLine1 { get; set; }
		[JsonProperty]
		public String ColDescLine2 { get; set; }
		[JsonProperty]
		public String DefaultUnits { get; set; }
		[JsonProperty]
		public String ApplicationPeriod { get; set; }
		[JsonProperty]
		public Boolean Obsolete { get; set; }
		// constructor
		public Obj_Blend_V1()
		{
			// Every new blend starts with BlendID Guid.Empty, so two freshly built records share
			// the same row id until one is assigned through BlendID or RowID.
			this.BlendID = Guid.Empty;
			this.FarmID = Guid.Empty;
			this.Description = "";
			this.FertilizerID1 = Guid.Empty;
			this.FertilizerID2 = Guid.Empty;
			this.FertilizerID3 = Guid.Empty;
			this.FertilizerID4 = Guid.Empty;
			this.FertilizerID5 = Guid.Empty;
			this.FertilizerID6 = Guid.Empty;
			this.FertilizerPct1 = "0";
			this.FertilizerPct2 = "0";
			this.FertilizerPct3 = "0";
			this.FertilizerPct4 = "0";
			this.FertilizerPct5 = "0";
			this.FertilizerPct6 = "0";
			this.ColDescLine1 = "";
			this.ColDescLine2 = "";
			this.DefaultUnits = "";
			this.ApplicationPeriod = "";
			this.Obsolete = false;
		}
	}

	/// <summary>
	/// Same members as V1 in the same order, with VRShortName and Liquid added at the end, and
	/// again no OptIn attribute, so RowID is serialized as well.
	/// </summary>
	public class Obj_Blend_V2 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			get { return this.BlendID; }
			set { this.BlendID = value; }
		}

		// blend information
		[JsonProperty]
		public Guid BlendID { get; set; }
		[JsonProperty]
		public Guid FarmID { get; set; }
		[JsonProperty]
		public String Description { get; set; }
		[JsonProperty]
		public Guid FertilizerID1 { get; set; }
		[JsonProperty]
		public Guid FertilizerID2 { get; set; }
		[JsonProperty]
		public Guid FertilizerID3 { get; set; }
		[JsonProperty]
		public Guid FertilizerID4 { get; set; }
		[JsonProperty]
		public Guid FertilizerID5 { get; set; }
		[JsonProperty]
		public Guid FertilizerID6 { get; set; }
		[JsonProperty]
		public String FertilizerPct1 { get; set; }
		[JsonProperty]
		public String FertilizerPct2 { get; set; }
		[JsonProperty]
		public String FertilizerPct3 { get; set; }
		[JsonProperty]
		public String FertilizerPct4 { get; set; }
		[JsonProperty]
		public String FertilizerPct5 { get; set; }
		[JsonProperty]
		public String FertilizerPct6 { get; set; }
		[JsonProperty]
		public String ColDescLine1 { get; set; }
		[JsonProperty]
		public String ColDescLine2 { get; set; }
		[JsonProperty]
		public String DefaultUnits { get; set; }
		[JsonProperty]
		public String ApplicationPeriod { get; set; }
		[JsonProperty]
		public Boolean Obsolete { get; set; }
		[JsonProperty]
		public String VRShortName { get; set; }
		[JsonProperty]
		public Boolean Liquid { get; set; }
		// constructor
		public Obj_Blend_V2()
		{
			this.BlendID = Guid.Empty;
			this.FarmID = Guid.Empty;
			this.Description = "";
			this.FertilizerID1 = Guid.Empty;
			this.FertilizerID2 = Guid.Empty;
			this.FertilizerID3 = Guid.Empty;
			this.FertilizerID4 = Guid.Empty;
			this.FertilizerID5 = Guid.Empty;
			this.FertilizerID6 = Guid.Empty;
			this.FertilizerPct1 = "0";
			this.FertilizerPct2 = "0";
			this.FertilizerPct3 = "0";
			this.FertilizerPct4 = "0";
			this.FertilizerPct5 = "0";
			this.FertilizerPct6 = "0";
			this.ColDescLine1 = "";
			this.ColDescLine2 = "";
			this.DefaultUnits = "";
			this.ApplicationPeriod = "";
			this.Obsolete = false;
			// These two defaults cover the fields V1 lacks, so V1 JSON read into this class ends
			// with an empty VRShortName and Liquid false.
			this.VRShortName = "";
			this.Liquid = false;
		}
	}

	/// <summary>
	/// Same members as V2 with FertilizerPctScale added last, again without an OptIn attribute.
	/// </summary>
	public class Obj_Blend_V3 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			get { return this.BlendID; }
			set { this.BlendID = value; }
		}

		// blend information
		[JsonProperty]
		public Guid BlendID { get; set; }
		[JsonProperty]
		public Guid FarmID { get; set; }
		[JsonProperty]
		public String Description { get; set; }
		[JsonProperty]
		public Guid FertilizerID1 { get; set; }
		[JsonProperty]
		public Guid FertilizerID2 { get; set; }
		[JsonProperty]
		public Guid FertilizerID3 { get; set; }
		[JsonProperty]
		public Guid FertilizerID4 { get; set; }
		[JsonProperty]
		public Guid FertilizerID5 { get; set; }
		[JsonProperty]
		public Guid FertilizerID6 { get; set; }
		[JsonProperty]
		public String FertilizerPct1 { get; set; }
		[JsonProperty]
		public String FertilizerPct2 { get; set; }
		[JsonProperty]
		public String FertilizerPct3 { get; set; }
		[JsonProperty]
		public String FertilizerPct4 { get; set; }
		[JsonProperty]
		public String FertilizerPct5 { get; set; }
		[JsonProperty]
		public String FertilizerPct6 { get; set; }
		[JsonProperty]
		public String ColDescLine1 { get; set; }
		[JsonProperty]
		public String ColDescLine2 { get; set; }
		[JsonProperty]
		public String DefaultUnits { get; set; }
		[JsonProperty]
		public String ApplicationPeriod { get; set; }
		[JsonProperty]
		public Boolean Obsolete { get; set; }
		[JsonProperty]
		public String VRShortName { get; set; }
		[JsonProperty]
		public Boolean Liquid { get; set; }
		[JsonProperty]
		public String FertilizerPctScale { get; set; }
		// constructor
		public Obj_Blend_V3()
		{
			this.BlendID = Guid.Empty;
			this.FarmID = Guid.Empty;
			this.Description = "";
			this.FertilizerID1 = Guid.Empty;
			this.FertilizerID2 = Guid.Empty;
			this.FertilizerID3 = Guid.Empty;
			this.FertilizerID4 = Guid.Empty;
			this.FertilizerID5 = Guid.Empty;
			this.FertilizerID6 = Guid.Empty;
			this.FertilizerPct1 = "0";
			this.FertilizerPct2 = "0";
			this.FertilizerPct3 = "0";
			this.FertilizerPct4 = "0";
			this.FertilizerPct5 = "0";
			this.FertilizerPct6 = "0";
			this.ColDescLine1 = "";
			this.ColDescLine2 = "";
			this.DefaultUnits = "";
			this.ApplicationPeriod = "";
			this.Obsolete = false;
			this.VRShortName = "";
			this.Liquid = false;
			// FertilizerPctScale is text like the percentages and starts at "0", so JSON from V1
			// or V2 records, which has no such member, leaves it at "0" after reading.
			this.FertilizerPctScale = "0";
		}
	}

	// fertility plan blend record version 1 class
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_FertilityPlanBlend_V1 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			// The OptIn attribute limits JSON to [JsonProperty] members, so RowID never appears in
			// this record's JSON and gets its value only through FertilityPlanBlendID.
			get { return this.FertilityPlanBlendID; }
			set { this.FertilityPlanBlendID = value; }
		}

		// fertility plan blend information
		[JsonProperty]
		public Guid FertilityPlanBlendID { get; set; }
		[JsonProperty]
		public Guid BlendID { get; set; }
		[JsonProperty]
		public Guid FertilityPlanID { get; set; }
		[JsonProperty]
		public Int64 SortOrder { get; set; }

		// constructor
		public Obj_FertilityPlanBlend_V1()
		{
			this.FertilityPlanBlendID = Guid.Empty;
			this.BlendID = Guid.Empty;
			this.FertilityPlanID = Guid.Empty;
			// SortOrder defaults to the current UTC time in ticks of 100 ns, so records built
			// later sort after earlier ones unless a value is set or read from JSON; two records
			// built one second apart differ by 10,000,000.
			this.SortOrder = System.DateTime.UtcNow.Ticks;
		}
	}

	// fertility plan blend record version 2 class
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_FertilityPlanBlend_V2 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			// As in V1, OptIn keeps RowID out of the JSON, and it mirrors FertilityPlanBlendID.
			get { return this.FertilityPlanBlendID; }
			set { this.FertilityPlanBlendID = value; }
		}

		// fertility plan blend information
		[JsonProperty]
		public Guid FertilityPlanBlendID { get; set; }
		[JsonProperty]
		public Guid BlendID { get; set; }
		[JsonProperty]
		public Guid FertilizerID { get; set; }
		[JsonProperty]
		public Guid FertilityPlanID { get; set; }
		[JsonProperty]
		public Int64 SortOrder { get; set; }
		[JsonProperty]
		public String ApplicationPeriod { get; set; }

		// constructor
		public Obj_FertilityPlanBlend_V2()
		{
			this.FertilityPlanBlendID = Guid.Empty;
			this.BlendID = Guid.Empty;
			// FertilizerID and ApplicationPeriod are new in this version, so V1 JSON read into
			// this class leaves them as Guid.Empty and an empty string.
			this.FertilizerID = Guid.Empty;
			this.FertilityPlanID = Guid.Empty;
			this.SortOrder = System.DateTime.UtcNow.Ticks;
			this.ApplicationPeriod = "";
		}
	}
}
