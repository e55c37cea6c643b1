/*
 * Holds one air cart tank configuration as a flat record that Json.NET serializes for sync: four
 * Guid links, a description and a units string, and five numbered tank slots, each with a size,
 * operation, product, percentage and fertilizer placement. The constructor gives every string the
 * value "" and every Guid the value Guid.Empty, so a new or partly deserialized object has no null
 * strings. RowID is the ISyncObject key and simply reads and writes AirCartTankConfigurationID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	/// <summary>
	/// OptIn makes Json.NET write and read only members marked [JsonProperty]. RowID has no mark,
	/// so it never appears in the JSON, and the ID travels once, under its own name.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirCartTankConfiguration_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirCartTankConfigurationID;} set { AirCartTankConfigurationID=value;}}

		//
		// Object Class
		//
		public Obj_AirCartTankConfiguration_V1()
		{
			// Json.NET builds the object through this constructor and then sets only the keys
			// present in the JSON, so any key that is missing keeps the value given here.
			AirCartTankConfigurationID = Guid.Empty;
			AirCartID = Guid.Empty;
			AirCartTemplateTankConfigurationID = Guid.Empty;
			Description = "";
			Tank1Size = 0.0;
			Tank2Size = 0.0;
			Tank3Size = 0.0;
			Tank4Size = 0.0;
			Tank5Size = 0.0;
			TankSizeUnits = "";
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
			AirCartMachineControllerID = Guid.Empty;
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
		/// The five tanks are five separate sets of properties rather than a list. Each JSON key is
		/// the property name, so renaming a slot or adding one changes the wire format.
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
	}
}
