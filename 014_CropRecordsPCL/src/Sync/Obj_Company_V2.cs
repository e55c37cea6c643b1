/*
 * Carries the company record with the Obj_Company_V1 members plus FileSyncDirectoryName. Only the
 * [JsonProperty] members are serialized, and RowID is an alias of CompanyID that stays out of the
 * JSON.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V2 : ISyncObject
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

		#region Constructors
		/// <summary>
		/// The constructor sets each serialized member to Guid.Empty or "". Any field missing from
		/// an incoming payload keeps that value and does not become null.
		/// </summary>
		public Obj_Company_V2()
		{
			this.CompanyID = Guid.Empty;
			this.CompanyName = "";
			this.CompanyType = "";
			this.Description = "";
			this.WebSite = "";
			this.LogoFileReferenceID = Guid.Empty;
			this.FileSyncDirectoryName = "";
		}
		#endregion
	}
}
