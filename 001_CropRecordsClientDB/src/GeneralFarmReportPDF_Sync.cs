/*
 * Turns a stored generalfarmreportpdfs row into the version 1 sync object for a revision.
 * GetSyncObject loads the row by the revision's RowID and passes it to ToSyncObject. ToSyncObject
 * always copies the ID, but copies the other fields only when neither the row nor the revision is
 * marked deleted.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Sync;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("generalfarmreportpdfs")]
    public class GeneralFarmReportPDF_Sync : IObj_Sync
    {
        public GeneralFarmReportPDF_Sync()
        {
            ObjectName = "generalfarmreportpdf";
            ObjectNamePlural = "generalfarmreportpdfs";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            GeneralFarmReportPDF? GeneralFarmReportPDF = new(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row matches, so it is set again here, and a deleted or
            // missing row still produces a sync object that carries its ID.
            GeneralFarmReportPDF.GeneralFarmReportPDFID = revision.RowID;
            return ToSyncObject(GeneralFarmReportPDF, revision);
        }

        public object ToSyncObject(GeneralFarmReportPDF sprayreport, Revision revision)
        {
            object cropSPrayReportSyncObject1 = null;

            try
            {
                Obj_GeneralFarmReportPDF_V1 cropSPrayReportSyncObject = new()
                {
                    GeneralFarmReportPDFID = sprayreport.GeneralFarmReportPDFID,
                };

                if (sprayreport.Deleted == false && revision.Deleted == false)
                {
                    cropSPrayReportSyncObject.GeneralFarmReportID = sprayreport.GeneralFarmReportID;
                    cropSPrayReportSyncObject.ReportDate =sprayreport.ReportDate;
                    cropSPrayReportSyncObject.FileReferenceID = sprayreport.FileReferenceID;
                    cropSPrayReportSyncObject.FarmContactID = sprayreport.FarmContactID;
                    cropSPrayReportSyncObject.FarmID = sprayreport.FarmID;
                }

                cropSPrayReportSyncObject1 = cropSPrayReportSyncObject;
            }
            catch { }
            // Any exception raised while building the object is swallowed, and the method then
            // returns null.
            return cropSPrayReportSyncObject1;
        }
    }
}
