/*
 * Holds one air drill type name with an Obsolete flag as a Json.NET sync record whose RowID reads
 * and writes AirDrillTypeID. Only [JsonProperty] members reach the JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillType_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillTypeID;} set { AirDrillTypeID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrillType_V1()
		{
			AirDrillTypeID = Guid.Empty;
			DrillType = "";
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillTypeID {get; set; }
		[JsonProperty]
		public string DrillType {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
