/*
 * Holds one air drill opener width, stored as a number plus a unit string, with a SortOrder and an
 * Obsolete flag, serialized for sync under the property names. RowID reads and writes
 * AirDrillOpenerWidthID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillOpenerWidth_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillOpenerWidthID;} set { AirDrillOpenerWidthID= value;}}

		//
		// Object Class
		//
		public Obj_AirDrillOpenerWidth_V1()
		{
			AirDrillOpenerWidthID = Guid.Empty;
			// The width starts at 0.0 with an empty unit until it is set or deserialized.
			OpenerWidth = 0.0;
			OpenerWidthUnit = "";
			SortOrder = 0;
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillOpenerWidthID {get; set;}
		[JsonProperty]
		public double OpenerWidth { get; set; }
		[JsonProperty]
		public string OpenerWidthUnit {get;set;}
		[JsonProperty]
		public long SortOrder {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
