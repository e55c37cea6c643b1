/*
 * Turns a revision of a generalfarmreportfiles row into a version 1 sync object, sending only the
 * ID when the row or the revision is deleted.
 */
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("generalfarmreportfiles")]
    public class GeneralFarmReportFile_Sync : IObj_Sync
    {
    	public GeneralFarmReportFile_Sync() 
        {
            ObjectName       = "generalfarmreportfile";
            ObjectNamePlural = "generalfarmreportfiles";
            LatestVersion    = 1;
        }
        protected override object GetSyncObject(CropRecordsClientDB.Revision revision)
        {
            // The ID is set again after loading because a row that fails to load has its ID
            // cleared to Guid.Empty.
            var r = new CropRecordsClientDB.GeneralFarmReportFile(revision.DBInfo, revision.RowID); r.GeneralFarmReportFileID = revision.RowID; return ToSyncObject(r, revision);
        }
        public object ToSyncObject(CropRecordsClientDB.GeneralFarmReportFile generalfarmreportfile, CropRecordsClientDB.Revision revision)
        {
            object returnObj = null;
            try
            {
                returnObj = new CropRecordsPCL.Sync.Obj_GeneralFarmReportFile_V1()
                {
                    GeneralFarmReportFileID = generalfarmreportfile.GeneralFarmReportFileID,
                };

                // The link fields are filled only when both the row and the revision are live;
                // otherwise only the ID is sent.
                if (!generalfarmreportfile.Deleted && !revision.Deleted)
                {
                    ((CropRecordsPCL.Sync.Obj_GeneralFarmReportFile_V1)returnObj).FileReferenceID = generalfarmreportfile.FileReferenceID;
                    ((CropRecordsPCL.Sync.Obj_GeneralFarmReportFile_V1)returnObj).GeneralFarmReportID = generalfarmreportfile.GeneralFarmReportID;
                }
            }
            catch { }
            // Any exception is swallowed, so the result may be null or an object that carries only
            // its ID.
            return returnObj;
        }
    }
}
