/*
 * Carries the company record with the Obj_Company_V2 members plus FileSyncRootDirectoryName.
 * Opt-in serialization sends only the marked properties. RowID reads and writes CompanyID and is
 * never written to the JSON.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V3 : ISyncObject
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

		#region Constructors
		/// <summary>
		/// Defaults are set here rather than by initializers. Newtonsoft runs this constructor
		/// first and then overwrites only the members it finds, so absent ones stay empty.
		/// </summary>
		public Obj_Company_V3()
		{
			this.CompanyID = Guid.Empty;
			this.CompanyName = "";
			this.CompanyType = "";
			this.Description = "";
			this.WebSite = "";
			this.LogoFileReferenceID = Guid.Empty;
			this.FileSyncDirectoryName = "";
			this.FileSyncRootDirectoryName = "";
		}
		#endregion
	}
}
