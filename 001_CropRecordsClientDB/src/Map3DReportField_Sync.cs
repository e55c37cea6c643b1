/*
 * Turns a stored map-3D report field row, found by a revision's row ID, into the version-1 sync
 * object sent for that revision. GetSyncObject loads the row and hands it to ToSyncObject, which
 * always carries the ID but fills the report and map links only when the row is live; if building
 * throws, the result is null.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("map3dreportfields")]
    public class Map3DReportField_Sync: IObj_Sync
    {
        public Map3DReportField_Sync()
        {
            ObjectName = "map3dreportfield";
            ObjectNamePlural = "map3dreportfields";
            LatestVersion = 1;
        }
        
        protected override object GetSyncObject(Revision revision)
        {            
            var swatMapReportField = new Map3DReportField(revision.DBInfo, revision.RowID);
            
            swatMapReportField.Map3DReportFieldID = revision.RowID;//load may not have loaded it
                        
            return ToSyncObject(swatMapReportField, revision);
        }
        public object ToSyncObject(Map3DReportField aircart, Revision revision)
        {
            object retObject = null;
            
            try
            {
                var scoutingreportObserationLine = new CropRecordsPCL.Sync.Obj_Map3DReportField_V1();
                scoutingreportObserationLine.Map3DReportFieldID = aircart.Map3DReportFieldID;
                
                // Both the loaded row and the revision must be non-deleted. For a deletion the
                // sync object carries just Map3DReportFieldID and leaves Map3DReportID and Map3DID
                // unset.
                if ((aircart.Deleted == false) && (revision.Deleted == false))
                {
                    scoutingreportObserationLine.Map3DReportID = aircart.Map3DReportID;
                    scoutingreportObserationLine.Map3DID = aircart.Map3DID;
                }
                retObject = scoutingreportObserationLine;
            }
            catch { }
            
            return retObject;
        }
    }   
}
