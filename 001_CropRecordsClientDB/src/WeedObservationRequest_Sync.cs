/*
 * Builds the version-1 sync payload for a weedobservationrequests revision. It loads the row named
 * in the revision and copies its fields into an Obj_WeedObservationRequest_V1.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("weedobservationrequests")]
    public class WeedObservationRequest_Sync : IObj_Sync
    {
        public WeedObservationRequest_Sync()
        {
            ObjectName = "weedobservationrequest";
            ObjectNamePlural = "weedobservationrequests";
            LatestVersion = 1;
        }
        protected override Object GetSyncObject(Revision revision)
        {
            // load the object that we need
            WeedObservationRequest weedobservationrequest = new WeedObservationRequest(revision.DBInfo, revision.RowID);
            // If the row is missing, Load has cleared the ID to Guid.Empty; this restores the
            // revision's ID so the payload still names the row.
            weedobservationrequest.WeedObservationRequestID = revision.RowID;

            return ToSyncObject(weedobservationrequest, revision);
        }

        public Object ToSyncObject(WeedObservationRequest weedobservationrequest, Revision revision)
        {
            Object retObj = null;
            try
            {
                Obj_WeedObservationRequest_V1 syncobject = new Obj_WeedObservationRequest_V1();

                // flatten it out if it's not currently deleted
                syncobject.WeedObservationRequestID = weedobservationrequest.WeedObservationRequestID;
                // Only the ID is sent when either the stored row or the revision is deleted; the
                // other fields keep the sync object's defaults.
                if (weedobservationrequest.Deleted == false && revision.Deleted == false)
                {
                    syncobject.FieldWorkOrderID = weedobservationrequest.FieldWorkOrderID;
                    syncobject.Description = weedobservationrequest.Description;
                    syncobject.WeedObservationRequestType = weedobservationrequest.WeedObservationRequestType;
                    syncobject.Notes = weedobservationrequest.Notes;
                }
                retObj = syncobject;
            }
            catch
            {
            }
            // Returns null if anything above threw, since the catch swallows the exception.
            return retObj;
        }
    }
}
