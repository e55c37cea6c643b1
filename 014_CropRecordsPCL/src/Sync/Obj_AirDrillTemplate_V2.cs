/*
 * Holds an air drill template record for sync, with the members of Obj_AirDrillTemplate_V1 plus
 * PackerTypesJSON. RowID reads and writes AirDrillTemplateID. The constructor sets every string to
 * "" and Obsolete to false.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillTemplate_V2 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillTemplateID;} set { AirDrillTemplateID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrillTemplate_V2()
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
			PackerTypesJSON = "";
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
		[JsonProperty]
		public string DrillWidths {get; set; }
		[JsonProperty]
		public string DrillWidthUnit {get; set; }
		[JsonProperty]
		public string RowSpacings {get; set; }
		[JsonProperty]
		public string RowSpacingUnit {get; set; }
		/// <summary>
		/// PackerTypesJSON is a string property, so Json.NET writes it as one escaped JSON string
		/// rather than a nested object, and whatever reads it must parse it separately.
		/// </summary>
		[JsonProperty]
		public string PackerTypesJSON { get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
