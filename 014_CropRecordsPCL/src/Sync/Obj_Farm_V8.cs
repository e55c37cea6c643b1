/*
 * Version 8 of the farm sync record keeps every V7 member in the same order and adds AcresUnit at
 * the end. As in V7, RowID reads and writes FarmID, OptIn keeps RowID out of the JSON, and the
 * constructor leaves no string null.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	// farm record version 8 class
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Farm_V8 : ISyncObject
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
		[JsonProperty]
		public String AcresUnit { get; set; }

		// constructor
		public Obj_Farm_V8()
		{
			this.FarmID = Guid.Empty;
			this.FarmName = "";
			this.Location = "";
			// Acres is still text, and it starts as "0" rather than empty.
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
			this.SoilTestSampleDepth0 = 0;
			this.SoilTestSampleDepth1 = 0;
			this.SoilTestSampleUnit = "";
			// AcresUnit starts empty, and JSON from a V7 record has no such member, so reading
			// that JSON into this class leaves it empty.
			this.AcresUnit = "";
		}
	}
}
