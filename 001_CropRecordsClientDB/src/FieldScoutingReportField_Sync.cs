/*
 * Turns a stored scouting-report field entry into the version 1 sync object. GetSyncObject builds
 * the entry from the revision's database and row ID and passes it to ToSyncObject. ToSyncObject
 * always copies the ID, and copies the four link IDs only when neither the entry nor the revision
 * is deleted.
 */
using CropRecordsClientDB.Database;
using Newtonsoft.Json;
using System.Data.SQLite;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldscoutingreportfields")]
    public class FieldScoutingReportField_Sync: IObj_Sync
    {
        public FieldScoutingReportField_Sync() 
        { 
            ObjectName = "fieldscoutingreportfield";
            ObjectNamePlural = "fieldscoutingreportfields";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            FieldScoutingReportField fieldscoutingreportfield = new(revision.DBInfo, revision.RowID);
            fieldscoutingreportfield.FieldScoutingReportFieldID = revision.RowID;
            return ToSyncObject(fieldscoutingreportfield, revision);
        }
        public object ToSyncObject(FieldScoutingReportField fieldscoutingreportfield, Revision revision)
        {
            object obj_fieldscoutingreportfield_v1 = null;
            try
            {
                var sync = new Obj_FieldScoutingReportField_V1();
                sync.FieldScoutingReportFieldID = fieldscoutingreportfield.FieldScoutingReportFieldID;

                // A deleted entry or revision produces an object that carries only its ID; the
                // link IDs stay at the defaults of Obj_FieldScoutingReportField_V1.
                if ((fieldscoutingreportfield.Deleted == false) &&
                            (revision.Deleted == false))
                {
                    sync.WeedObservationID = fieldscoutingreportfield.WeedObservationID;
                    sync.FieldID = fieldscoutingreportfield.FieldID;
                    sync.FieldScoutingReportID = fieldscoutingreportfield.FieldScoutingReportID;
                    sync.CropPlantingID = fieldscoutingreportfield.CropPlantingID;
                }
                obj_fieldscoutingreportfield_v1 = sync;
            }
            catch { }
            // The object is assigned only after it is fully filled, so if anything throws, the
            // exception is swallowed and null is returned instead of a partial object.
            return obj_fieldscoutingreportfield_v1;
        }
    }
}
