/*
 * Turns a revision of a report-to-tissue-test row into a version 1 sync object by loading the row
 * named by the revision and copying its ids. A deleted row or a deleted revision produces an
 * object that carries only the row's own id.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("tissuetestreporttissuetests")]
    public class TissueTestReportTissueTest_Sync : IObj_Sync
    {
        public TissueTestReportTissueTest_Sync()
        {
            this.ObjectName = "tissuetestreporttissuetest";
            this.ObjectNamePlural = "tissuetestreporttissuetests";
            // Matches the V1 object built below.
            this.LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {
            TissueTestReportTissueTest tissuetestreporttissuetest = new TissueTestReportTissueTest(revision.DBInfo, revision.RowID);
            // Load clears the id to empty when no row matches, so it is set again from the
            // revision and the object still names the row.
            tissuetestreporttissuetest.TissueTestReportTissueTestID = revision.RowID;

            return this.ToSyncObject(tissuetestreporttissuetest, revision);
        }
        public object ToSyncObject(TissueTestReportTissueTest tissuetestreporttissuetest, Revision revision)
        {
            object retObj = null;

            try
            {
                CropRecordsPCL.Sync.Obj_TissueTestReportTissueTest_V1 obj = new CropRecordsPCL.Sync.Obj_TissueTestReportTissueTest_V1();
                // Copied before the deleted check, so a deletion still identifies its row.
                obj.TissueTestReportTissueTestID = tissuetestreporttissuetest.TissueTestReportTissueTestID;

                //Only send data if not deleted
                if (tissuetestreporttissuetest.Deleted == false && revision.Deleted == false)
                {
                    obj.TissueTestID = tissuetestreporttissuetest.TissueTestID;
                    obj.TissueTestReportID = tissuetestreporttissuetest.TissueTestReportID;
                }

                retObj = obj;
            }
            catch
            {

            }

            return retObj; //Return Null if error
        }
    }
}
