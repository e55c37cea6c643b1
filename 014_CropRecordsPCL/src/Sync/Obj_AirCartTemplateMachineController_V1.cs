/*
 * Holds a record that pairs an AirCartTemplateID with a MachineControllerTypeID for sync, and
 * Json.NET serializes only its [JsonProperty] members. RowID reads and writes
 * AirCartTemplateMachineControllerID. The constructor starts both Guids at Guid.Empty, Description
 * at "", SortOrder at 0 and Obsolete at false.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirCartTemplateMachineController_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirCartTemplateMachineControllerID;} set { AirCartTemplateMachineControllerID=value;}}

		//
		// Object Class
		//
		public Obj_AirCartTemplateMachineController_V1()
		{
			AirCartTemplateMachineControllerID = Guid.Empty;
			AirCartTemplateID = Guid.Empty;
			MachineControllerTypeID = Guid.Empty;	
			Description = "";
			SortOrder = 0;
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirCartTemplateMachineControllerID {get; set;}
		[JsonProperty]
		public Guid AirCartTemplateID {get; set; }
		[JsonProperty]
		public long SortOrder {get; set; }
		[JsonProperty]
		public Guid MachineControllerTypeID  {get; set; }
		[JsonProperty]
		public string Description {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
