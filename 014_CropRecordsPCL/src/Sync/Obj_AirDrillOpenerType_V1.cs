/*
 * Holds one air drill opener type with a SortOrder and an Obsolete flag as a sync record. RowID
 * reads and writes AirDrillOpenerTypeID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillOpenerType_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillOpenerTypeID;} set { AirDrillOpenerTypeID=value;}}

		//
		// Object Class
		//
		public Obj_AirDrillOpenerType_V1()
		{
			// These defaults give a non-null OpenerType and a zero SortOrder before any JSON is
			// applied.
			AirDrillOpenerTypeID = Guid.Empty;
			OpenerType = "";
			SortOrder = 0;
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillOpenerTypeID {get; set;}
		[JsonProperty]
		public string OpenerType {get; set;}
		[JsonProperty]
		public long SortOrder {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
