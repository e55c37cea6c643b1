/*
 * Builds the version 1 sync object for a plant stand report from the stored row named by a
 * revision. Only the report ID is sent when either the row or the revision is deleted.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("plantstandreports")]
    public class PlantStandReport_Sync : IObj_Sync
    {
        public PlantStandReport_Sync()
        {
            ObjectName = "plantstandreport";
            ObjectNamePlural = "plantstandreports";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            PlantStandReport plantstandreport = new PlantStandReport(revision.DBInfo, revision.RowID);
            // The ID is set from the revision after loading, so the outgoing object carries
            // revision.RowID whatever the load left in the object.
            plantstandreport.PlantStandReportID = revision.RowID;
            var ret = ToSyncObject(plantstandreport, revision);
            return ret;
        }

        public object ToSyncObject(PlantStandReport plantstandreport, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_PlantStandReport_V1 aout = new Obj_PlantStandReport_V1();
                aout.PlantStandReportID = plantstandreport.PlantStandReportID;
                // Farm, date, contact and description are copied only for a live row in a
                // non-deleted revision.
                if (!plantstandreport.Deleted && !revision.Deleted)
                {
                    aout.FarmID = plantstandreport.FarmID;
                    aout.ReportDateTicks = plantstandreport.ReportDateTicks;
                    aout.FarmContactID = plantstandreport.FarmContactID;
                    aout.Description = plantstandreport.Description;
                }
                ret = aout;
            }
            catch
            {

            }
            // Returns null if building the object throws.
            return ret;
        }
    }
}
