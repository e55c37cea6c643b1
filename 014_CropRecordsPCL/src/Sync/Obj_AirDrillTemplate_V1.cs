/*
 * Holds an air drill template record for sync: the manufacturer, model, drill type and an Obsolete
 * flag, plus drill widths and row spacings, each stored as one string beside its own unit string.
 * RowID reads and writes AirDrillTemplateID, and only [JsonProperty] members are serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillTemplate_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillTemplateID;} set { AirDrillTemplateID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrillTemplate_V1()
		{
			AirDrillTemplateID = Guid.Empty;
			Manufacturer = "";
			Model = "";
			DrillType = "";
			Obsolete = false;
			DrillWidths = "";
			DrillWidthUnit = "";
			RowSpacings = "";
			RowSpacingUnit = "";
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillTemplateID {get; set; }
		[JsonProperty]
		public string Manufacturer {get; set; }
		[JsonProperty]
		public string Model {get; set; }
		[JsonProperty]
		public string DrillType {get; set; }
		/// <summary>
		/// DrillWidths and RowSpacings are plain strings, and nothing here parses or checks them.
		/// </summary>
		[JsonProperty]
		public string DrillWidths {get; set; }
		[JsonProperty]
		public string DrillWidthUnit {get; set; }
		[JsonProperty]
		public string RowSpacings {get; set; }
		[JsonProperty]
		public string RowSpacingUnit {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
