/*
 * Carries the company record with the Obj_Company_V6 members plus DefaultPlantStandUnit. Opt-in
 * serialization limits the JSON to the marked properties. RowID is an alias of CompanyID that is
 * never serialized, so the key travels only as CompanyID.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V7 : ISyncObject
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

		/// <summary>
		/// DefaultPlantStandUnit is a free string, and nothing in this class restricts it to
		/// particular unit names.
		/// </summary>
		[JsonProperty()]
		public string DefaultPlantStandUnit { get; set; }

        #region Constructors
        /// <summary>
        /// The constructor seeds each serialized member. Newtonsoft calls it before filling in
        /// payload values, so anything the payload leaves out stays Guid.Empty, 0 or "" instead of
        /// null.
        /// </summary>
        public Obj_Company_V7()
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
        }
        #endregion
    }
}
