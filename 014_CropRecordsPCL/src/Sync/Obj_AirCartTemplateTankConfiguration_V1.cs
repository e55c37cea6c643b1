/*
 * Holds a template tank configuration for sync: an AirCartTemplateID, five tank sizes that share
 * one TankSizeUnits string, a description and an Obsolete flag. Only [JsonProperty] members are
 * serialized, so RowID, which reads and writes AirCartTemplateTankConfigurationID, adds no key of
 * its own.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_AirCartTemplateTankConfiguration_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.AirCartTemplateTankConfigurationID;} set { AirCartTemplateTankConfigurationID=value;}}

		//
		// Object Class
		//
		public Obj_AirCartTemplateTankConfiguration_V1()
		{
			AirCartTemplateTankConfigurationID = Guid.Empty;
			AirCartTemplateID = Guid.Empty;
			// All five sizes start at 0.0, so a tank slot that is absent from incoming JSON reads
			// as size zero.
			Tank1Size = 0.0;
			Tank2Size = 0.0;
			Tank3Size = 0.0;
			Tank4Size = 0.0;
			Tank5Size = 0.0;
			Description = "";
			TankSizeUnits = "";
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid AirCartTemplateTankConfigurationID {get; set;}
		[JsonProperty]
		public Guid AirCartTemplateID {get; set; }
		[JsonProperty]
		public double Tank1Size {get;set;}
		[JsonProperty]
		public double Tank2Size {get;set;}
		[JsonProperty]
		public double Tank3Size {get;set;}
		[JsonProperty]
		public double Tank4Size {get;set;}
		[JsonProperty]
		public double Tank5Size {get;set;}
		[JsonProperty]
		public string TankSizeUnits {get;set;}
		[JsonProperty]
		public string Description {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
