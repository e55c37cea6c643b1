/*
 * Turns a stored stage into the version-1 sync object Obj_CropDevelopmentStage_V1 for outgoing
 * revisions. The class is registered under the plural table name.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("cropdevelopmentstages")]
	public class CropDevelopmentStage_Sync : IObj_Sync
	{

		public CropDevelopmentStage_Sync()
		{
			ObjectName = "cropdevelopmentstage";
			ObjectNamePlural = "cropdevelopmentstages";
			LatestVersion = 1;
		}
		protected override object GetSyncObject(Revision revision)
		{
			var CropDevelopmentStage = new CropDevelopmentStage(revision.DBInfo, revision.RowID);
			// The ID is reassigned because Load clears it when the row is missing, and the sync
			// object must still carry the revision's ID.
			CropDevelopmentStage.CropDevelopmentStageID = revision.RowID;
			return ToSyncObject(CropDevelopmentStage, revision);
		}

		public object ToSyncObject(CropDevelopmentStage cropdevelopmentstage, Revision revision)
		{
			object retobj = null;
			try
			{
				var syncobj = new Obj_CropDevelopmentStage_V1();
				syncobj.CropDevelopmentStageID = cropdevelopmentstage.CropDevelopmentStageID;

				// For a deleted stage or a deleted revision, only the ID is sent.
				if (!cropdevelopmentstage.Deleted && !revision.Deleted)
				{//Do not encode CropDevelopmentStages that have been deleted or when revision has deleted state
					syncobj.CropID = cropdevelopmentstage.CropID;

					syncobj.DevelopmentStage = cropdevelopmentstage.DevelopmentStage;

					// SortOrder is sent as a string, and the receiving factory parses it back with
					// Int64.TryParse.
					syncobj.SortOrder = cropdevelopmentstage.SortOrder.ToString();
				}


				retobj = syncobj;

			}
			catch
			{

			}
			// This is null if building the object threw.
			return retobj;
		}

	}
}
