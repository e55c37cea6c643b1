/*
 * Links a contact to a company sales region as a sync record. The constructor fills every
 * serialized member first, so a payload that omits a field still yields empty GUIDs and an empty
 * Responsibility rather than nulls.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_CompanySalesRegionContact_V1 : ISyncObject
	{
		/// <summary>
		/// RowID is an unserialized alias for CompanySalesRegionContactID; setting either one
		/// changes both.
		/// </summary>
		public Guid RowID { get { return CompanySalesRegionContactID; } set { CompanySalesRegionContactID = value; } }

		[JsonProperty()]
		public Guid CompanySalesRegionContactID { get; set; }

		[JsonProperty()]
		public Guid CompanySalesRegionID { get; set; }

		[JsonProperty()]
		public Guid ContactID { get; set; }

		[JsonProperty()]
		public string Responsibility { get; set; }

		#region Constructors
		public Obj_CompanySalesRegionContact_V1()
		{
			this.CompanySalesRegionContactID = Guid.Empty;
			this.CompanySalesRegionID = Guid.Empty;
			this.ContactID = Guid.Empty;
			this.Responsibility = "";
		}
		#endregion
	}
}
