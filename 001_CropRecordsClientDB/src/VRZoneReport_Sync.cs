/*
 * Turns a locally stored VR zone report into the version-1 sync object sent for a revision.
 * GetSyncObject loads the row for revision.RowID. ToSyncObject copies the farm, report date ticks,
 * farm contact and description, unless the report or the revision is deleted, in which case only
 * the ID goes out.
 */
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("vrzonereports")]
    public class VRZoneReport_Sync : IObj_Sync
    {
        public VRZoneReport_Sync() : base()
        {
            ObjectName = "vrzonereport";
            ObjectNamePlural = "vrzonereports";
            LatestVersion = 1;
        }
        /// <summary>
        /// RowID is applied again after loading, so the payload always carries the revision's ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            VRZoneReport vrzonereport = new VRZoneReport(revision.DBInfo, revision.RowID);
            vrzonereport.VRZoneReportID = revision.RowID;
            return ToSyncObject(vrzonereport, revision);
        }

        /// <summary>
        /// Any exception is discarded and null is returned, so callers must handle a null payload.
        /// </summary>
        public object ToSyncObject(VRZoneReport vrzonereport, Revision revision)
        {
            object ret = null;
            try
            {
                CropRecordsPCL.Sync.Obj_VRZoneReport_V1 obj = new CropRecordsPCL.Sync.Obj_VRZoneReport_V1();
                obj.VRZoneReportID = vrzonereport.VRZoneReportID;
                if (!vrzonereport.Deleted && !revision.Deleted)
                {
                    obj.FarmID = vrzonereport.FarmID;
                    obj.ReportDateTicks = vrzonereport.ReportDateTicks;
                    obj.FarmContactID = vrzonereport.FarmContactID;
                    obj.Description = vrzonereport.Description;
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
