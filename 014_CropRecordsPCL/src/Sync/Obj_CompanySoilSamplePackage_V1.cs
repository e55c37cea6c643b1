/*
 * Carries one soil sample package belonging to a company as a sync record. The constructor seeds
 * defaults that any payload member overwrites. RowID aliases CompanySoilSamplePackageID and is not
 * serialized.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_CompanySoilSamplePackage_V1 : ISyncObject
	{
		public Guid RowID { get { return CompanySoilSamplePackageID; } set { CompanySoilSamplePackageID = value; } }

		[JsonProperty()]
		public Guid CompanySoilSamplePackageID { get; set; }

		[JsonProperty()]
		public Guid CompanyID { get; set; }

		[JsonProperty()]
		public string SoilSamplePackageName { get; set; }

		/// <summary>
		/// SortOrder is a string, seeded as "0". If values are compared as text, "10" sorts before
		/// "9".
		/// </summary>
		[JsonProperty()]
		public string SortOrder { get; set; }

		#region Constructors
		public Obj_CompanySoilSamplePackage_V1()
		{
			this.CompanySoilSamplePackageID = Guid.Empty;
			this.CompanyID = Guid.Empty;
			this.SortOrder = "0";
			this.SoilSamplePackageName = "";
		}
		#endregion
	}
}
