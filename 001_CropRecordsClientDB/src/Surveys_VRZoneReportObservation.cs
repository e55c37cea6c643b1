/*
 * Turns a locally stored VR zone report observation into the version-1 sync object sent for a
 * revision. GetSyncObject loads the row named by the revision and passes it to ToSyncObject.
 * ToSyncObject copies the report, zone observation, field and crop planting IDs, unless the row or
 * the revision is deleted, in which case only the observation ID is sent.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class VRZoneReportObservation_EventArgs : CR_EventArgs
    {
        public Guid VRZoneReportID = Guid.Empty;
        public Guid VRZoneReportObservationID = Guid.Empty;
    }

    [Attribute_SyncObjectName_Revision("vrzonereportobservations")]
    public class VRZoneReportObservation_Sync : IObj_Sync
    {
        public VRZoneReportObservation_Sync() : base()
        {
            ObjectName = "vrzonereportobservation";
            ObjectNamePlural = "vrzonereportobservations";
            LatestVersion = 1;
        }
        /// <summary>
        /// The ID is assigned from revision.RowID after loading, so the payload carries that ID
        /// whatever the load produced.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            VRZoneReportObservation vrzonereportobservation = new VRZoneReportObservation(revision.DBInfo, revision.RowID);
            vrzonereportobservation.VRZoneReportObservationID = revision.RowID;
            return ToSyncObject(vrzonereportobservation, revision);
        }

        /// <summary>
        /// Returns null if anything throws, since the catch discards the exception; callers must
        /// allow for a null result.
        /// </summary>
        public object ToSyncObject(VRZoneReportObservation vrzonereportobservation, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_VRZoneReportObservation_V1 obj = new Obj_VRZoneReportObservation_V1();
                obj.VRZoneReportObservationID = vrzonereportobservation.VRZoneReportObservationID;
                if (!vrzonereportobservation.Deleted && !revision.Deleted)
                {
                    obj.VRZoneReportID = vrzonereportobservation.VRZoneReportID;
                    obj.VRZoneObservationID = vrzonereportobservation.VRZoneObservationID;
                    obj.FieldID = vrzonereportobservation.FieldID;
                    obj.CropPlantingID = vrzonereportobservation.CropPlantingID;
                }
                ret = obj;
            }
            catch
            {
            }
            return ret;
        }
    }
}
