/*
 * Turns the fieldhistoryreportpdfs row named by a revision into a version 1 sync object.
 * GetSyncObject loads the row by the revision's RowID, and ToSyncObject copies its fields. When
 * the row or the revision is deleted, only the ID is filled.
 */
using CropRecordsPCL;
using NLog;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldhistoryreportpdfs")]
    public class FieldHistoryReportPDF_Sync : IObj_Sync
    {
        public FieldHistoryReportPDF_Sync()
        {
			ObjectName = "fieldhistoryreportpdf";
			ObjectNamePlural = "fieldhistoryreportpdfs";
            // Only the V1 object is produced below.
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FieldHistoryReportPDF historyreportpdf = new FieldHistoryReportPDF(revision.DBInfo, revision.RowID);
            // A missing row makes Load clear the ID to Guid.Empty, so the ID is set again here and
            // the sync object still carries the revision's ID.
            historyreportpdf.FieldHistoryReportPDFID = revision.RowID;
            return ToSyncObject(historyreportpdf, revision);
        }

        public object ToSyncObject(FieldHistoryReportPDF sprayreport, Revision revision)
        {
            object o = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FieldHistoryReportPDF_V1 o1 = new CropRecordsPCL.Sync.Obj_FieldHistoryReportPDF_V1();
                o1.FieldHistoryReportPDFID = sprayreport.FieldHistoryReportPDFID;
                // Either flag is enough. A row missing from the database loads as not deleted, so
                // in that case only revision.Deleted can mark it.
                if (sprayreport.Deleted || revision.Deleted)
                {
                    //these properties are not needed, but should return null for a uniformity check between platforms
                    //nothing to do!
                }
                else
                {
                    //deleted is treated outside of this object. don't need to return

                    // begin object properties
					o1.FieldHistoryReportID = sprayreport.FieldHistoryReportID;
					o1.ReportDate = sprayreport.ReportDate;
					o1.FileReferenceID = sprayreport.FileReferenceID;
					o1.FarmContactID = sprayreport.FarmContactID;
					o1.FarmID = sprayreport.FarmID;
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
