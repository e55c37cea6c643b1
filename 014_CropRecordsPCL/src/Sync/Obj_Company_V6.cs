/*
 * Carries the company record with the Obj_Company_V5 members plus Country, Province and City as
 * free strings. Only [JsonProperty] members are serialized. RowID reads and writes CompanyID, is
 * not serialized, and changing it changes the company key.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V6 : ISyncObject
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

		/// <summary>
		/// The location fields are plain strings with no fixed format or code list imposed here.
		/// </summary>
		[JsonProperty()]
		public string Country { get; set; }

		[JsonProperty()]
		public string Province { get; set; }

		[JsonProperty()]
		public string City { get; set; }



		#region Constructors
		/// <summary>
		/// Every serialized member gets a non-null default: Guid.Empty for IDs, 0 for depths and ""
		/// for text. A payload written without the location fields therefore deserializes with ""
		/// for Country, Province and City.
		/// </summary>
		public Obj_Company_V6()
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
        }
        #endregion
    }
}
