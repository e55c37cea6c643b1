/*
 * Carries one named sales region of a company as a sync record. The constructor seeds empty GUIDs
 * and empty strings, so members absent from a payload keep those values. RowID aliases
 * CompanySalesRegionID and is not serialized.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_CompanySalesRegion_V1 : ISyncObject
	{
		public Guid RowID { get { return CompanySalesRegionID; } set { CompanySalesRegionID = value; } }

		[JsonProperty()]
		public Guid CompanySalesRegionID { get; set; }

		[JsonProperty()]
		public Guid CompanyID { get; set; }

		[JsonProperty()]
		public string SalesRegionName { get; set; }

		/// <summary>
		/// SalesRegionBoundary is kept as plain text; this class does not parse or check it.
		/// </summary>
		[JsonProperty()]
		public string SalesRegionBoundary { get; set; }

		#region Constructors
		public Obj_CompanySalesRegion_V1()
		{
			this.CompanySalesRegionID = Guid.Empty;
			this.CompanyID = Guid.Empty;
			this.SalesRegionName = "";
			this.SalesRegionBoundary = "";
		}
		#endregion
	}
}
