/*
 * Carries the company record in its widest shape. It holds the Obj_Company_V9 members plus two
 * Polygrid defaults. Opt-in serialization sends only the [JsonProperty] members. RowID is an
 * unserialized alias of CompanyID. Newtonsoft builds the object with the parameterless constructor
 * and then overwrites only the members present in the payload. An older payload that lacks the
 * Polygrid fields therefore deserializes with 0 and "".
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Company_V10 : ISyncObject
    {
        public Guid RowID { get { return CompanyID; } set { CompanyID = value; } }

        [JsonProperty()]
        public Guid CompanyID { get; set; }

        [JsonProperty()]
        public string CompanyName { get; set; }

        [JsonProperty()]
        public string CompanyType { get; set; }

        [JsonProperty()]
        public string Description { get; set; }

        [JsonProperty()]
        public string WebSite { get; set; }

        [JsonProperty()]
        public Guid LogoFileReferenceID { get; set; }

        [JsonProperty()]
        public string FileSyncDirectoryName { get; set; }

        [JsonProperty()]
        public string FileSyncRootDirectoryName { get; set; }

        [JsonProperty()]
        public string VRSoilTestFormat { get; set; }

        /// <summary>
        /// SoilSamplingNotificationDaysThreshold is not set in the constructor, so it keeps int's
        /// default of 0 unless the payload supplies a value.
        /// </summary>
        [JsonProperty()]
        public int SoilSamplingNotificationDaysThreshold { get; set; }

        /// <summary>
        /// Both sample depths are long values, and their unit is kept separately in
        /// SoilTestSampleUnit. Each starts at 0.
        /// </summary>
        [JsonProperty()]
        public long SoilTestSampleDepth0 { get; set; }

        [JsonProperty()]
        public long SoilTestSampleDepth1 { get; set; }

        [JsonProperty()]
        public string SoilTestSampleUnit { get; set; }

        [JsonProperty()]
        public string Country { get; set; }

        [JsonProperty()]
        public string Province { get; set; }

        [JsonProperty()]
        public string City { get; set; }
		[JsonProperty()]
		public string DefaultPlantStandUnit { get; set; }

		[JsonProperty()]
		public string AcresUnit { get; set; }

		/// <summary>
		/// PolygridSoilTestAreaPerSampleDefault is a double. The constructor sets it to 0, which is
		/// also its type default.
		/// </summary>
		[JsonProperty()]
		public double PolygridSoilTestAreaPerSampleDefault { get; set; }

		[JsonProperty()]
		public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; }

		#region Constructors
		/// <summary>
		/// The constructor sets every serialized member except the notification threshold, leaving
		/// strings as "" and IDs as Guid.Empty. Code that reads a member the payload omitted
		/// therefore gets an empty value rather than null.
		/// </summary>
		public Obj_Company_V10()
        {
            this.CompanyID = Guid.Empty;
            this.CompanyName = "";
            this.CompanyType = "";
            this.Description = "";
            this.WebSite = "";
            this.LogoFileReferenceID = Guid.Empty;
            this.FileSyncDirectoryName = "";
            this.FileSyncRootDirectoryName = "";
            this.VRSoilTestFormat = "";
            this.SoilTestSampleDepth0 = 0;
            this.SoilTestSampleDepth1 = 0;
            this.SoilTestSampleUnit = "";
            this.Country = "";
            this.Province = "";
            this.City = "";
            this.DefaultPlantStandUnit = "";
            this.AcresUnit = "";
			this.PolygridSoilTestAreaPerSampleDefault = 0;
			this.PolygridSoilTestSampleLocationSelectionStrategyDefault = "";
        }
        #endregion
    }
}
