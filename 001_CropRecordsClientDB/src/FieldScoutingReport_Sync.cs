/*
 * Turns a stored scouting report into the version 1 sync object. GetSyncObject builds the report
 * from the revision's database and row ID. ToSyncObject copies the ID, and copies the date, farm,
 * creator and description only when neither the report nor the revision is deleted.
 */
using System.Data.SQLite;
using CropRecordsClientDB.Database;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldscoutingreports")]
    public class FieldScoutingReport_Sync: IObj_Sync
    {
        public FieldScoutingReport_Sync() 
        { 
            ObjectName = "fieldscoutingreport";
            ObjectNamePlural = "fieldscoutingreports";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            FieldScoutingReport fieldscoutingreport = new(revision.DBInfo, revision.RowID);
            fieldscoutingreport.FieldScoutingReportID = revision.RowID;
            return ToSyncObject(fieldscoutingreport, revision);
        }
        public object ToSyncObject(FieldScoutingReport fieldscoutingreport, Revision revision)
        {
            object obj_fieldscoutingreport_v1 = null;
            try
            {
                var sync = new Obj_FieldScoutingReport_V1();
                sync.FieldScoutingReportID = fieldscoutingreport.FieldScoutingReportID;

                // A deleted report syncs as an object that carries only its ID. If anything in the
                // block throws, null is returned.
                if ((fieldscoutingreport.Deleted == false) &&
                            (revision.Deleted == false))
                {
                    sync.ReportDate = fieldscoutingreport.ReportDate;
                    sync.FarmID = fieldscoutingreport.FarmID;
                    sync.CreatedByFarmContactID = fieldscoutingreport.CreatedByFarmContactID;
                    sync.Description = fieldscoutingreport.Description;
                }
                obj_fieldscoutingreport_v1 = sync;
            }
            catch { }
            return obj_fieldscoutingreport_v1;
        }
    }
}
