/*
 * Holds one air drill packer type with a description, a SortOrder and an Obsolete flag as a
 * Json.NET sync record. RowID reads and writes AirDrillPackerTypeID, and opt-in serialization
 * keeps RowID itself out of the JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillPackerType_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillPackerTypeID;} set { AirDrillPackerTypeID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrillPackerType_V1()
		{
			AirDrillPackerTypeID = Guid.Empty;
			PackerType = "";
			Description = "";
			SortOrder = 0;
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillPackerTypeID {get; set;}
		[JsonProperty]
		public string PackerType {get; set; }
		[JsonProperty]
		public string Description {get; set; }
		[JsonProperty]
		public long SortOrder {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
