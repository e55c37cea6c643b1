/*
 * Carries the company record with the Obj_Company_V3 members plus VRSoilTestFormat. Only
 * [JsonProperty] members are serialized. RowID is an unserialized alias for CompanyID, so setting
 * RowID also changes CompanyID.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V4 : ISyncObject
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

		#region Constructors
		/// <summary>
		/// Every serialized member starts at Guid.Empty or "". A payload from a sender that lacks
		/// VRSoilTestFormat leaves that member as "" and not null.
		/// </summary>
		public Obj_Company_V4()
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
        }
		#endregion
	}
}
