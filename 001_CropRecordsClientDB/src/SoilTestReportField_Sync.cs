/*
 * Turns a revision of a soiltestreportfields row into a version 1 sync object by loading the
 * current row for the revision's RowID and copying its values.
 */
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("soiltestreportfields")]
    public class SoilTestReportField_Sync : IObj_Sync
    {
        public SoilTestReportField_Sync()
        {
            ObjectName = "soiltestreportfield";
            ObjectNamePlural = "soiltestreportfields";
            LatestVersion = 1;
        }
        /// <summary>
        /// The ID is set again after construction because Load clears it to Guid.Empty when no row
        /// exists. This way the sync object still carries the revision's ID, for example for a row
        /// that was never stored.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            SoilTestReportField soiltestreportfield = new SoilTestReportField(revision.DBInfo, revision.RowID);
            soiltestreportfield.SoilTestReportFieldID = revision.RowID;
            return ToSyncObject(soiltestreportfield, revision);
        }
        public object ToSyncObject(SoilTestReportField soiltestreportfield, Revision revision)
        {
            object rObj = null;
            try
            {
                Obj_SoilTestReportField_V1 Obj_SoilTestReportField = new Obj_SoilTestReportField_V1();
                Obj_SoilTestReportField.SoilTestReportFieldID = soiltestreportfield.SoilTestReportFieldID;
                // For a deleted row or a deleted revision, only the ID is sent. Any exception
                // leaves rObj null, so the caller receives null.
                if (!soiltestreportfield.Deleted && !revision.Deleted)
                {
                    Obj_SoilTestReportField.FieldID = soiltestreportfield.FieldID;
                    Obj_SoilTestReportField.SoilTestReportID = soiltestreportfield.SoilTestReportID;
                }
                    
                rObj = Obj_SoilTestReportField;
            }
            catch
            {

            }
            return rObj;
        }

    }
}
