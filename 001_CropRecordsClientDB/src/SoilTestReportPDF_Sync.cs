/*
 * Turns a stored soiltestreportpdfs row into the Obj_SoilTestReportPDF_V1 object sent out for a
 * revision. GetSyncObject loads the row named by the revision, and ToSyncObject copies its fields.
 * When either the row or the revision is deleted, only the ID is copied. Any exception during the
 * copy yields null.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("soiltestreportpdfs")]
    public class SoilTestReportPDF_Sync : IObj_Sync
    {
        public SoilTestReportPDF_Sync()
        {
            ObjectName = "soiltestreportpdf";
            ObjectNamePlural = "soiltestreportpdfs";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            SoilTestReportPDF soiltestreportpdf = new SoilTestReportPDF(revision.DBInfo, revision.RowID);
            // Load clears the ID when the row is missing, so it is set back here to keep the
            // outgoing object tied to the revision.
            soiltestreportpdf.SoilTestReportPDFID = revision.RowID;
            return ToSyncObject(soiltestreportpdf, revision);
        }

        public object ToSyncObject(SoilTestReportPDF sprayreport, Revision revision)
        {
            object sharedobj = null;
            try
            {
                Obj_SoilTestReportPDF_V1 obj = new Obj_SoilTestReportPDF_V1();


                obj.SoilTestReportPDFID = sprayreport.SoilTestReportPDFID;

                if (sprayreport.Deleted == false && revision.Deleted == false)
                {
                    obj.SoilTestReportID = sprayreport.SoilTestReportID;
                    obj.ReportDate = sprayreport.ReportDate;
                    obj.FileReferenceID = sprayreport.FileReferenceID;
                    obj.FarmContactID = sprayreport.FarmContactID;
                    obj.FarmID = sprayreport.FarmID;
                }


                sharedobj = obj;
            }
            catch
            {

            }
            return sharedobj;
        }
    }

}
