/*
 * Turns a stored fertility plan report row into its V1 sync object for a revision. GetSyncObject
 * loads the row named by the revision and passes it to ToSyncObject, which always copies the id
 * but copies the data fields only when neither the row nor the revision is marked deleted.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using System;
using System.ComponentModel.Design.Serialization;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilityplanreportpdfs")]
    public class FertilityPlanReportPDF_Sync : IObj_Sync
    {
        public FertilityPlanReportPDF_Sync()
        {
            ObjectName = "fertilityplanreportpdf";
            ObjectNamePlural = "fertilityplanreportpdfs";
            LatestVersion = 1;
        }

        protected override Object GetSyncObject(Revision revision)
        {
            var item = new FertilityPlanReportPDF(revision.DBInfo, revision.RowID);
            // Set again because loading a missing row clears the id to Guid.Empty; this keeps the
            // revision's id in the output.
            item.FertilityPlanReportPDFID = revision.RowID;
            return ToSyncObject(item, revision);
        }

        public Object ToSyncObject(FertilityPlanReportPDF sprayreport, Revision revision)
        {
            Object retval = null;
            try
            {
                Obj_FertilityPlanReportPDF_V1 obj = new Obj_FertilityPlanReportPDF_V1();
                obj.FertilityPlanReportPDFID = sprayreport.FertilityPlanReportPDFID;

                if (!sprayreport.Deleted && !revision.Deleted)
                {
                    obj.FertilityPlanID = sprayreport.FertilityPlanID;
                    obj.ReportDate = sprayreport.ReportDate;
                    obj.FileReferenceID = sprayreport.FileReferenceID;
                    obj.FarmContactID = sprayreport.FarmContactID;
                    obj.FarmID = sprayreport.FarmID;
                }

                retval = obj;

            }
            catch
            {

            }
            // Any exception while building the object is swallowed, and null is returned.
            return retval;
        }
    }
}
