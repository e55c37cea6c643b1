/*
 * Holds one air drill record for sync. It is tied to an EquipmentID and an AirDrillTemplateID and
 * holds the manufacturer, model, drill type, width, row spacing with its unit, and a description.
 * RowID reads and writes AirDrillID, and Json.NET serializes only the [JsonProperty] members,
 * under their property names.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrill_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillID;} set { AirDrillID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrill_V1()
		{
			AirDrillID = Guid.Empty;
			EquipmentID = Guid.Empty;
			AirDrillTemplateID = Guid.Empty;
			Manufacturer = "";
			Model = "";
			RowSpacing = 0.0;
			RowSpacingUnit = "";
			DrillType = "";
			// AirDrillWidth is stored as a string, while RowSpacing is a double.
			AirDrillWidth = "";
			Description = "";
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillID { get; set; }
		[JsonProperty]
		public Guid AirDrillTemplateID { get; set; }
		[JsonProperty]
		public Guid EquipmentID { get; set; }
		[JsonProperty]
		public string Manufacturer { get; set; }
		[JsonProperty]
		public string Model { get; set; }
		[JsonProperty]
		public string DrillType { get; set; }
		[JsonProperty]
		public string AirDrillWidth { get; set; }
		[JsonProperty]
		public double RowSpacing { get; set; }
		[JsonProperty]
		public string RowSpacingUnit { get; set; }
		[JsonProperty]
		public string Description { get; set; }
	}
}
