/*
 * Carries a company's map settings as one opaque string keyed by CompanyID. RowID aliases
 * CompanyID and is left out of the JSON.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_CompanyMapSetting_V1 : ISyncObject
	{
		[JsonProperty()]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty()]
		public string MapSettingsJson { get; set; } = "";

		public Guid RowID { get { return CompanyID; } set { CompanyID = value; } }
	}
}
