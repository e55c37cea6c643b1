/*
 * Holds one air drill configuration for sync: the AirDrillID it belongs to, the opener type, the
 * opener width with its unit string, the packer, the fertilizer placement and a description. RowID
 * reads and writes AirDrillConfigID, and opt-in serialization keeps RowID out of the JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirDrillConfig_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirDrillConfigID;} set { AirDrillConfigID=value;}}

		//
		// Object Class
		//

		public Obj_AirDrillConfig_V1()
		{
			AirDrillConfigID = Guid.Empty;
			AirDrillID = Guid.Empty;
			OpenerType = "";
			Packer = "";
			// OpenerWidth is the only numeric value here. Opener type, packer and placement are
			// free strings, not Guid links.
			OpenerWidth = 0.0;
			OpenerWidthUnit = "";
			FertPlacement = "";
			Description = "";
		}
		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirDrillConfigID { get; set; }
		[JsonProperty]
		public Guid AirDrillID { get; set; }
		[JsonProperty]
		public string OpenerType { get; set; }
		[JsonProperty]
		public double OpenerWidth { get; set; }
		[JsonProperty]
		public string OpenerWidthUnit { get; set; }
		[JsonProperty]
		public string FertPlacement { get; set; }
		[JsonProperty]
		public string Description { get; set; }
		[JsonProperty]
		public string Packer { get; set; }
	}
}
