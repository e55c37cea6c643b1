/*
 * Turns a vrcalcbatches revision into a version-1 sync object. GetSyncObject loads the batch by
 * the revision's row ID and passes it to ToSyncObject. ToSyncObject copies the ID, and copies the
 * remaining fields only when neither the batch nor the revision is deleted.
 */
using System;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("vrcalcbatches")]
    public class VRCalcBatch_Sync : IObj_Sync
    {
        #region Constructor and Destructor
        public VRCalcBatch_Sync()
        {
            ObjectName = "vrcalcbatch";
            ObjectNamePlural = "vrcalcbatches";
            LatestVersion = 1;
        }
		#endregion

		#region Create Sync Object From ID
		protected override object GetSyncObject(Revision revision)
        {
            //Can do because RowID = TableID
            VRCalcBatch o = new VRCalcBatch(revision.DBInfo, revision.RowID);
			// Load clears the ID to Guid.Empty when no row exists, so the ID is set again here to
			// keep the revision's ID on the sync object.
			o.VRCalcBatchID = revision.RowID;
            return ToSyncObject(o,revision);
        }
		#endregion

		#region Create Sync Object

        public object ToSyncObject(VRCalcBatch vrcalcbatch, Revision revision)
        {
            object returnobj = null;
            try
            {
				var obj = new Obj_VRCalcBatch_V1();
				obj.VRCalcBatchID = vrcalcbatch.VRCalcBatchID;
				// For a deleted batch or revision only the ID is filled in, and the other fields
				// keep the defaults of Obj_VRCalcBatch_V1.
				if ((!vrcalcbatch.Deleted) && (!revision.Deleted))
				{
					obj.FarmContactID = vrcalcbatch.FarmContactID;
					obj.DateCreatedTicks = vrcalcbatch.DateCreatedTicks;
					obj.FarmID = vrcalcbatch.FarmID;
					obj.Description = vrcalcbatch.Description;
				}
				returnobj = obj;
			}
            catch (Exception)
            {
            }

            // Returns null if building the object throws.
            return returnobj;
        }
		#endregion


	}
}
