/*
 * Holds one air cart record for sync. It ties the cart to an EquipmentID and an AirCartTemplateID
 * and carries the manufacturer, model, machine controller type, description and a FilePrefix
 * string. Json.NET handles only the [JsonProperty] members, and RowID reads and writes AirCartID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirCarts_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirCartID;} set { AirCartID=value;}}

		//
		// Object Class
		//
		public Obj_AirCarts_V1()
		{
			// Guids start at Guid.Empty and strings at "", and any JSON key that is absent leaves
			// that value in place.
			AirCartID = Guid.Empty;
			EquipmentID = Guid.Empty;
			AirCartTemplateID = Guid.Empty;
			Manufacturer = "";
			Model = "";
			FilePrefix = "";
			MachineControllerTypeID = Guid.Empty;
			Description = "";
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirCartID { get; set; }
		[JsonProperty]
		public string Manufacturer { get; set; }
		[JsonProperty]
		public string Model { get; set; }
		[JsonProperty]
		public Guid MachineControllerTypeID { get; set; }
		[JsonProperty]
		public string Description { get; set; }
		[JsonProperty]
		public Guid AirCartTemplateID { get; set; }
		[JsonProperty]
		public Guid EquipmentID { get; set; }
		[JsonProperty]
		public string FilePrefix { get; set; }
	}
}
