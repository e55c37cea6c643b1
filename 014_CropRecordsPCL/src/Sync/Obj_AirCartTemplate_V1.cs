/*
 * Holds an air cart template record for sync, serialized by Json.NET under its property names.
 * RowID reads and writes AirCartTemplateID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirCartTemplate_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirCartTemplateID;} set { AirCartTemplateID=value;}}

		//
		// Object Class
		//
		public Obj_AirCartTemplate_V1()
		{
			// MachineControllerTypeID is not assigned here, but as a Guid struct it already starts
			// as Guid.Empty.
			AirCartTemplateID = Guid.Empty;
			Manufacturer = "";
			Model = "";
			Description = "";
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirCartTemplateID {get; set;}
		[JsonProperty]
		public string Manufacturer {get;set;}
		[JsonProperty]
		public string Model {get;set;}
		[JsonProperty]
		public Guid MachineControllerTypeID {get;set;}
		[JsonProperty]
		public string Description {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set;}
	}
}
