/*
 * Turns the fieldhistoryreportfiles row named by a revision into a version 1 sync object.
 * GetSyncObject loads the row by the revision's RowID, and ToSyncObject copies its fields. When
 * the row or the revision is deleted, only the ID is filled.
 */
using CropRecordsPCL;
using NLog;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldhistoryreportfiles")]
    public class FieldHistoryReportFile_Sync : IObj_Sync
    {
        public FieldHistoryReportFile_Sync()
        {
			ObjectName = "fieldhistoryreportfile";
			ObjectNamePlural = "fieldhistoryreportfiles";
            // Only the V1 object is produced below.
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FieldHistoryReportFile historyreportfile = new FieldHistoryReportFile(revision.DBInfo, revision.RowID);
            // Load resets the ID to Guid.Empty when no row is found, so the ID is set again here
            // to keep the revision's ID in the sync object.
            historyreportfile.FieldHistoryReportFileID = revision.RowID;
            return ToSyncObject(historyreportfile, revision);
        }

        public object ToSyncObject(FieldHistoryReportFile fieldhistoryreportfile, Revision revision)
        {
            object o = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FieldHistoryReportFile_V1 o1 = new CropRecordsPCL.Sync.Obj_FieldHistoryReportFile_V1();
                o1.FieldHistoryReportFileID = fieldhistoryreportfile.FieldHistoryReportFileID;
                // Either flag is enough. A row missing from the database loads as not deleted, so
                // in that case only revision.Deleted can mark it.
                if (fieldhistoryreportfile.Deleted || revision.Deleted)
                {
                    //these properties are not needed, but should return null for a uniformity check between platforms
                    //nothing to do!
                }
                else
                {
                    //deleted is treated outside of this object. don't need to return

                    // begin object properties
                    o1.FileReferenceID = fieldhistoryreportfile.FileReferenceID;
                    o1.FieldHistoryReportID = fieldhistoryreportfile.FieldHistoryReportID;
                }

                o = o1;
            }
            catch
            {
            }
            // Null when building the object threw, since the catch is empty.
            return o;
        }

    }
}
