/*
 * Turns a revision of a tissue test report PDF row into a version 1 sync object. GetSyncObject
 * loads the row named by the revision, and ToSyncObject copies its fields. A deleted row or a
 * deleted revision produces an object that carries only the id.
 */
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("tissuetestreportpdfs")]
    public class TissueTestReportPDF_Sync : IObj_Sync
    {
        public TissueTestReportPDF_Sync()
        {
            this.ObjectName = "tissuetestreportpdf";
            this.ObjectNamePlural = "tissuetestreportpdfs";
            // Matches the V1 object that ToSyncObject builds.
            this.LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {
            TissueTestReportPDF pdf = new TissueTestReportPDF(revision.DBInfo, revision.RowID);
            // The id is set from the revision after loading, so the sync object carries it
            // whatever state the load left.
            pdf.TissueTestReportPDFID = revision.RowID;

            return this.ToSyncObject(pdf, revision);
        }
        public object ToSyncObject(TissueTestReportPDF sprayreport, Revision revision)
        {
            object retObj = null;

            try
            {
                CropRecordsPCL.Sync.Obj_TissueTestReportPDF_V1 obj = new CropRecordsPCL.Sync.Obj_TissueTestReportPDF_V1();
                // The id is copied before the deleted check, so even a deletion tells the receiver
                // which row it concerns.
                obj.TissueTestReportPDFID = sprayreport.TissueTestReportPDFID;

                //Only send data if not deleted
                if (sprayreport.Deleted == false && revision.Deleted == false)
                {
                    obj.TissueTestReportID = sprayreport.TissueTestReportID;
                    obj.ReportDate = sprayreport.ReportDate;
                    obj.FileReferenceID = sprayreport.FileReferenceID;
                    obj.FarmContactID = sprayreport.FarmContactID;
                    obj.FarmID = sprayreport.FarmID;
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
