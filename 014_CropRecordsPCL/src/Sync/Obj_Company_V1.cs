/*
 * Carries the company record in its smallest shape: name, type, description, web site and a logo
 * file reference. It uses property initializers instead of a constructor, so absent members keep
 * Guid.Empty or "".
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_Company_V1 : ISyncObject
	{
		/// <summary>
		/// RowID aliases CompanyID and is not serialized under opt-in mode.
		/// </summary>
		public Guid RowID { get { return CompanyID; } set { CompanyID = value; } }

		[JsonProperty()]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty()]
		public string CompanyName { get; set; } = "";

		[JsonProperty()]
		public string CompanyType { get; set; } = "";

		[JsonProperty()]
		public string Description { get; set; } = "";

		[JsonProperty()]
		public string WebSite { get; set; } = "";

		[JsonProperty()]
		public Guid LogoFileReferenceID { get; set; } = Guid.Empty;

	}
}
