/*
 * Carries the company record with the Obj_Company_V7 members plus AcresUnit. Only [JsonProperty]
 * members are serialized. RowID aliases CompanyID and stays out of the JSON, so setting RowID
 * before sending sets CompanyID.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V8 : ISyncObject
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

		[JsonProperty()]
		public string DefaultPlantStandUnit { get; set; }

		/// <summary>
		/// AcresUnit is a free string with no unit list enforced here.
		/// </summary>
		[JsonProperty()]
		public string AcresUnit { get; set; }

		#region Constructors
		/// <summary>
		/// The constructor sets all serialized members to empty values. A payload without AcresUnit
		/// or DefaultPlantStandUnit then deserializes with "" for those members, and consumers need
		/// not null-check them.
		/// </summary>
		public Obj_Company_V8()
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
