/*
 * Turns a stored soiltestreports row into the Obj_SoilTestReport_V1 object sent out for a
 * revision. GetSyncObject builds the SoilTestReport named by the revision. ToSyncObject copies the
 * report's description, format, date, farm, contact and JSON data, but only while neither the
 * report nor the revision is marked deleted. Any exception during the copy is swallowed and null
 * is returned.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("soiltestreports")]
    public class SoilTestReport_Sync : IObj_Sync
    {
        public SoilTestReport_Sync()
        {
            ObjectName = "soiltestreport";
            ObjectNamePlural = "soiltestreports";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            SoilTestReport soiltestreport = new SoilTestReport(revision.DBInfo, revision.RowID);
            // Set after construction so the outgoing object keeps the revision's row ID whatever
            // the constructor loaded.
            soiltestreport.SoilTestReportID = revision.RowID;
            return ToSyncObject(soiltestreport, revision);
        }

        public object ToSyncObject(SoilTestReport soiltestreport, Revision revision)
        {
            object sharedobj = null;
            try
            {
                Obj_SoilTestReport_V1 obj = new Obj_SoilTestReport_V1();


                obj.SoilTestReportID = soiltestreport.SoilTestReportID;

                if (!soiltestreport.Deleted && !revision.Deleted)
                {

                    obj.FarmContactID = soiltestreport.FarmContactID;
                    obj.ReportDataJSON = soiltestreport.ReportDataJSON;
                    obj.Description = soiltestreport.Description;
                    obj.Format = soiltestreport.Format;
                    obj.ReportDataVersion = soiltestreport.ReportDataVersion;
                    obj.FarmID = soiltestreport.FarmID;
                    obj.ReportDate = soiltestreport.ReportDate;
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
