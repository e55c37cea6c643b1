/*
 * Carries the company record with the Obj_Company_V4 members plus two soil test sample depths and
 * their unit. Opt-in serialization sends only the marked properties. RowID aliases CompanyID and
 * is excluded from the JSON.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V5 : ISyncObject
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
		/// The depths are long values with their unit held in SoilTestSampleUnit. No relation
		/// between Depth0 and Depth1 is enforced in this class.
		/// </summary>
		[JsonProperty()]
		public long SoilTestSampleDepth0 { get; set; }

		[JsonProperty()]
		public long SoilTestSampleDepth1 { get; set; }

		[JsonProperty()]
		public string SoilTestSampleUnit { get; set; }

		#region Constructors
		/// <summary>
		/// The constructor seeds every serialized member. Any depth missing from a payload stays 0,
		/// and strings stay "", after deserialization.
		/// </summary>
		public Obj_Company_V5()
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
		}
		#endregion
	}
}
