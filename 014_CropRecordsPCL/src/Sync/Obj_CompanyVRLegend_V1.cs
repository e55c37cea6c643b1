/*
 * Carries one legend owned by a company, with the legend content held as a single string. The
 * constructor seeds empty GUIDs and "" so missing payload members keep those values. RowID aliases
 * CompanyVRLegendID and is not serialized.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_CompanyVRLegend_V1 : ISyncObject
	{
		public Guid RowID { get { return CompanyVRLegendID; } set { CompanyVRLegendID = value; } }

		[JsonProperty()]
		public Guid CompanyVRLegendID { get; set; }

		[JsonProperty()]
		public Guid CompanyID { get; set; }

		[JsonProperty()]
		public string LegendData { get; set; }

		#region Constructors
		public Obj_CompanyVRLegend_V1()
		{
			this.CompanyVRLegendID = Guid.Empty;
			this.CompanyID = Guid.Empty;
			LegendData = "";
		}
		#endregion
	}
}
