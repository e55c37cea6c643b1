using CropRecordsClientDB;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("companyvrlegends")]
	public class CompanyVRLegend_Sync : IObj_Sync
	{
		#region Constructor
		public CompanyVRLegend_Sync() : base()
		{
			this.ObjectName = "companyvrlegend";
			this.ObjectNamePlural = "companyvrlegends";
			this.LatestVersion = 1;
		}
		#endregion

		#region Methods
		protected override object GetSyncObject(Revision revision)
		{
			// Get companyvrlegend referenced from revision that was passed in
			var companyvrlegend = new CompanyVRLegend(revision.DBInfo, revision.RowID);
			// The ID is set from the revision even when the load found no row, so the sync object
			// always carries the revision's row ID.
			companyvrlegend.CompanyVRLegendID = revision.RowID;
			// Pass that object to the ToSyncObject function which returns the latest version of it
			// This is used as a separate function so that it may be used by other historical versions
			var ret = ToSyncObject(companyvrlegend, revision);
			return ret;
		}

		public object ToSyncObject(CompanyVRLegend companyvrlegend, Revision revision)
		{
			object ret = null;
			try
			{
				var ret_versioned = new CropRecordsPCL.Sync.Obj_CompanyVRLegend_V1();

				ret_versioned.CompanyVRLegendID = companyvrlegend.CompanyVRLegendID;

				// Only the ID is sent for a deleted legend or a deleted revision; CompanyID and
				// LegendData keep their defaults so no payload goes out for a removed row.
				if( !companyvrlegend.Deleted && !revision.Deleted )
				{
					ret_versioned.CompanyID = companyvrlegend.CompanyID;
					ret_versioned.LegendData = companyvrlegend.LegendData;

				}

				ret = ret_versioned;
			}
			catch { }
			return ret;
		}
		#endregion
	}
}
