/*
 * Builds the version 1 sync object for a weed observation detail from a revision, in the same way
 * as the crop-stage sync class. It loads the row by revision.RowID, then copies its fields when
 * neither the row nor the revision is deleted.
 */
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("weedobservationdetails")]
    public class WeedObservationDetail_Sync : IObj_Sync
    {
        public WeedObservationDetail_Sync()
        {
            ObjectName = "weedobservationdetail";
            ObjectNamePlural = "weedobservationdetails";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            WeedObservationDetail weedobservationdetail = new WeedObservationDetail(revision.DBInfo, revision.RowID);
            weedobservationdetail.WeedObservationDetailID = revision.RowID;
            object toreturn = ToSyncObject(weedobservationdetail, revision);
            return toreturn;
        }

        public object ToSyncObject(WeedObservationDetail weedobservationdetail, Revision revision)
        {
            object toreturn = null;
            try
            {
                // The object is created and given its ID before the deleted check, so a deleted
                // row still returns an object carrying its ID.
                Obj_WeedObservationDetail_V1 obj = new Obj_WeedObservationDetail_V1();
                obj.WeedObservationDetailID = weedobservationdetail.WeedObservationDetailID;
                // Equivalent to !row.Deleted && !revision.Deleted. Otherwise only
                // WeedObservationDetailID is set, so the other fields keep the defaults of
                // Obj_WeedObservationDetail_V1.
                if (!(weedobservationdetail.Deleted || revision.Deleted))
                {
                    obj.WeedObservationDetailID = weedobservationdetail.WeedObservationDetailID;
                    obj.WeedObservationID = weedobservationdetail.WeedObservationID;
                    obj.DateCreated = weedobservationdetail.DateCreated;
                    obj.WeedStage = weedobservationdetail.WeedStage;
                    obj.Severity = weedobservationdetail.Severity;
                    obj.WeedID = weedobservationdetail.WeedID;
                    obj.Distribution = weedobservationdetail.Distribution;
                    obj.WeedName = weedobservationdetail.WeedName;
                    obj.WeedType = weedobservationdetail.WeedType;
                }
                toreturn = obj;
            }
            catch { }
            return toreturn;
        }


    }
}
