/*
 * Describes a farm as a version 7 sync record: name and location text, owner and primary service
 * provider ids, directory and test flags, and soil test sampling defaults. RowID reads and writes
 * FarmID. With OptIn serialization only [JsonProperty] members go into JSON, so RowID is not
 * written. The constructor gives every member a non-null starting value.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	// farm record version 7 class
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Farm_V7 : ISyncObject
	{
		// sync object row id property
		public Guid RowID
		{
			get { return this.FarmID; }
			set { this.FarmID = value; }
		}

		// farm information
		[JsonProperty]
		public Guid FarmID { get; set; }
		[JsonProperty]
		public String FarmName { get; set; }
		[JsonProperty]
		public String Location { get; set; }
		[JsonProperty]
		public String Acres { get; set; }
		[JsonProperty]
		public String TimeZone { get; set; }
		[JsonProperty]
		public Guid OwnedByCompanyID { get; set; }
		[JsonProperty]
		public String FileSyncDirectoryName { get; set; }
		[JsonProperty]
		public Boolean TestFarm { get; set; }
		[JsonProperty]
		public String Country { get; set; }
		[JsonProperty]
		public String Province { get; set; }
		[JsonProperty]
		public String City { get; set; }
		[JsonProperty]
		public Boolean ListInDirectory { get; set; }
		[JsonProperty]
		public String UTMZone { get; set; }
		[JsonProperty]
		public String YardLandLocation { get; set; }
		[JsonProperty]
		public String RMName { get; set; }
		[JsonProperty]
		public String RMNumber { get; set; }
		[JsonProperty]
		public String GeneralNotes { get; set; }
		[JsonProperty]
		public Guid PrimaryServiceProviderID { get; set; }
		[JsonProperty]
		public String SoilTestPrefix { get; set; }
		[JsonProperty]
		public Int64 SoilTestSampleDepth0 { get; set; }
		[JsonProperty]
		public Int64 SoilTestSampleDepth1 { get; set; }
		[JsonProperty]
		public String SoilTestSampleUnit { get; set; }

		// constructor
		public Obj_Farm_V7()
		{
			this.FarmID = Guid.Empty;
			this.FarmName = "";
			this.Location = "";
			// Acres is text rather than a number, and it starts as "0" while the other strings
			// start empty.
			this.Acres = "0";
			this.TimeZone = "";
			this.OwnedByCompanyID = Guid.Empty;
			this.FileSyncDirectoryName = "";
			this.TestFarm = false;
			this.Country = "";
			this.Province = "";
			this.City = "";
			this.ListInDirectory = false;
			this.UTMZone = "";
			this.YardLandLocation = "";
			this.RMName = "";
			this.RMNumber = "";
			this.GeneralNotes = "";
			this.PrimaryServiceProviderID = Guid.Empty;
			this.SoilTestPrefix = "";
			// Both sample depths are whole numbers starting at 0, and their unit is held
			// separately as text in SoilTestSampleUnit, which starts empty.
			this.SoilTestSampleDepth0 = 0;
			this.SoilTestSampleDepth1 = 0;
			this.SoilTestSampleUnit = "";
		}
	}
}
