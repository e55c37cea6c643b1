/*
 * Holds one air cart tank configuration for sync, with the same members as
 * Obj_AirCartTankConfiguration_V1 plus a Rate value for each of the five tanks. Json.NET
 * serializes only the [JsonProperty] members, each under its property name. RowID reads and writes
 * AirCartTankConfigurationID, so the sync key and the record ID are always the same value. The
 * constructor gives every member a non-null starting value.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	/// <summary>
	/// Opt-in serialization keeps RowID, which has no [JsonProperty], out of the JSON.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirCartTankConfiguration_V2 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirCartTankConfigurationID;} set { AirCartTankConfigurationID=value;}}

		//
		// Object Class
		//
		public Obj_AirCartTankConfiguration_V2()
		{
			// These defaults matter during deserialization. Json.NET calls this constructor first
			// and then overwrites only the properties found in the JSON, so a payload without
			// Tank1Rate to Tank5Rate leaves those at 0.0 and leaves any absent string at "" rather
			// than null.
			AirCartTankConfigurationID = Guid.Empty;
			AirCartID = Guid.Empty;
			AirCartTemplateTankConfigurationID = Guid.Empty;
			AirCartMachineControllerID = Guid.Empty;
			Tank1Size = 0.0;
			Tank2Size = 0.0;
			Tank3Size = 0.0;
			Tank4Size = 0.0;
			Tank5Size = 0.0;
			TankSizeUnits = "";
			Description = "";
			ConfigurationType = "";
			Tank1Operation = "";
			Tank2Operation = "";
			Tank3Operation = "";
			Tank4Operation = "";
			Tank5Operation = "";
			Tank1Product = "";
			Tank2Product = "";
			Tank3Product = "";
			Tank4Product = "";
			Tank5Product = "";
			Tank1Pct = 0.0;
			Tank2Pct = 0.0;
			Tank3Pct = 0.0;
			Tank4Pct = 0.0;
			Tank5Pct = 0.0;
			Tank1FertPlacement = "";
			Tank2FertPlacement = "";
			Tank3FertPlacement = "";
			Tank4FertPlacement = "";
			Tank5FertPlacement = "";
			Tank1Rate = 0.0;
			Tank2Rate = 0.0;
			Tank3Rate = 0.0;
			Tank4Rate = 0.0;
			Tank5Rate = 0.0;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirCartTankConfigurationID { get; set; }
		[JsonProperty]
		public Guid AirCartID { get; set; }
		[JsonProperty]
		public Guid AirCartTemplateTankConfigurationID { get; set;}
		[JsonProperty]
		public Guid AirCartMachineControllerID { get; set; }
		/// <summary>
		/// Tank slots are numbered 1 to 5, with one property per slot for each attribute, so code
		/// that works through the tanks has to name each property.
		/// </summary>
		[JsonProperty]
		public double Tank1Size { get;set; }
		[JsonProperty]
		public double Tank2Size { get;set; }
		[JsonProperty]
		public double Tank3Size { get;set; }
		[JsonProperty]
		public double Tank4Size { get;set; }
		[JsonProperty]
		public double Tank5Size { get;set; }
		[JsonProperty]
		public string TankSizeUnits { get; set;}
		[JsonProperty]
		public string Description { get; set; }
		[JsonProperty]
		public string ConfigurationType { get; set; }
		[JsonProperty]
		public string Tank1Operation { get; set; }
		[JsonProperty]
		public string Tank2Operation { get;set; }
		[JsonProperty]
		public string Tank3Operation { get;set; }
		[JsonProperty]
		public string Tank4Operation { get;set; }
		[JsonProperty]
		public string Tank5Operation { get;set; }
		[JsonProperty]
		public string Tank1Product { get;set; }
		[JsonProperty]
		public string Tank2Product { get;set; }
		[JsonProperty]
		public string Tank3Product { get;set; }
		[JsonProperty]
		public string Tank4Product { get;set; }
		[JsonProperty]
		public string Tank5Product { get;set; }
		[JsonProperty]
		public double Tank1Pct { get;set; }
		[JsonProperty]
		public double Tank2Pct { get;set; }
		[JsonProperty]
		public double Tank3Pct { get;set; }
		[JsonProperty]
		public double Tank4Pct { get;set; }
		[JsonProperty]
		public double Tank5Pct { get;set; }
		[JsonProperty]
		public string Tank1FertPlacement { get;set; }
		[JsonProperty]
		public string Tank2FertPlacement { get;set; }
		[JsonProperty]
		public string Tank3FertPlacement { get;set; }
		[JsonProperty]
		public string Tank4FertPlacement { get;set; }
		[JsonProperty]
		public string Tank5FertPlacement { get;set; }
		/// <summary>
		/// The tank rates are plain doubles with no unit field of their own, and they are
		/// serialized like the other tank values.
		/// </summary>
		[JsonProperty]
		public double Tank1Rate { get; set;}
		[JsonProperty]
		public double Tank2Rate { get; set; }
		[JsonProperty]
		public double Tank3Rate { get;set; }
		[JsonProperty]
		public double Tank4Rate { get; set; }
		[JsonProperty]
		public double Tank5Rate { get;set;}
	}
}
