/*
 * Holds one air drill fertilizer placement entry, with a description, a SortOrder and an Obsolete
 * flag, as a Json.NET sync record. Its RowID reads and writes AirDrillFertPlacementID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillFertPlacement_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillFertPlacementID;} set { AirDrillFertPlacementID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrillFertPlacement_V1()
		{
			AirDrillFertPlacementID = Guid.Empty;
			FertPlacement = "";
			Description = "";
			// SortOrder is a long that starts at 0, and Obsolete starts as false, so a new entry
			// is not marked obsolete.
			SortOrder = 0;
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillFertPlacementID {get; set;}
		[JsonProperty]
		public string FertPlacement {get; set;}
		[JsonProperty]
		public string Description {get; set; }
		[JsonProperty]
		public long SortOrder {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
