/*
 * Version 9 of the farm sync record keeps the V8 members and adds two polygrid soil test defaults,
 * declared between SoilTestSampleUnit and AcresUnit. RowID again reads and writes FarmID, OptIn
 * keeps RowID out of the JSON, and the constructor fills every member with an empty, zero or false
 * value.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	// farm record version 9 class
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Farm_V9 : ISyncObject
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
		public Double PolygridSoilTestAreaPerSampleDefault { get; set; }
		[JsonProperty]
		public String PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; }
		[JsonProperty]
		public String AcresUnit { get; set; }

		// constructor
		public Obj_Farm_V9()
		{
			// FarmID starts as Guid.Empty, so two new farms share one row id until FarmID or RowID
			// is set.
			this.FarmID = Guid.Empty;
			this.FarmName = "";
			this.Location = "";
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
			// The area-per-sample default is a Double starting at 0.0 and the selection strategy
			// is text starting empty; JSON from V7 or V8 records lacks both members, so both keep
			// these values after reading.
			this.PolygridSoilTestAreaPerSampleDefault = 0.0;
			this.PolygridSoilTestSampleLocationSelectionStrategyDefault = "";
			this.AcresUnit = "";
		}
	}
}
