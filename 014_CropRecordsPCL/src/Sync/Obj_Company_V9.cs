/*
 * Carries the company record with the Obj_Company_V8 members plus
 * SoilSamplingNotificationDaysThreshold. Opt-in serialization sends only marked properties, and
 * RowID is an unserialized alias of CompanyID. Newtonsoft constructs the object first and then
 * writes only the members present in the payload. Missing strings therefore stay "", and missing
 * numbers stay 0.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Company_V9 : ISyncObject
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
        /// SoilSamplingNotificationDaysThreshold is not assigned in the constructor. It keeps int's
        /// default of 0 until a payload sets it, so an older payload without it yields 0.
        /// </summary>
        [JsonProperty()]
        public int SoilSamplingNotificationDaysThreshold { get; set; }

        /// <summary>
        /// Sample depths are long values sharing one unit string, SoilTestSampleUnit, and each
        /// starts at 0.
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
		#region Constructors
		/// <summary>
		/// Every serialized member except the notification threshold is seeded here. IDs start as
		/// Guid.Empty, depths as 0 and text as "", so a partial payload leaves no string member
		/// null.
		/// </summary>
		public Obj_Company_V9()
        {
            CompanyID = Guid.Empty;
            CompanyName = "";
            CompanyType = "";
            Description = "";
            WebSite = "";
            LogoFileReferenceID = Guid.Empty;
            FileSyncDirectoryName = "";
            FileSyncRootDirectoryName = "";
            VRSoilTestFormat = "";
            SoilTestSampleDepth0 = 0;
            SoilTestSampleDepth1 = 0;
            SoilTestSampleUnit = "";
            Country = "";
            Province = "";
            City = "";
            DefaultPlantStandUnit = "";
			AcresUnit = "";
        }
        #endregion
    }
}
