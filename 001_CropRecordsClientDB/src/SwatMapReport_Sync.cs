/*
 * Turns a stored swat map report into the version 1 sync payload for a revision. GetSyncObject
 * rebuilds the report from the revision's row ID, and ToSyncObject copies its fields into the
 * payload.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("swatmapreports")]
    public class SwatMapReport_Sync : IObj_Sync
    {
        /// <summary>
        /// Registers the singular and plural object names and sets version 1 as the latest payload
        /// format.
        /// </summary>
        public SwatMapReport_Sync()
        {
            ObjectName = "swatmapreport";
            ObjectNamePlural = "swatmapreports";
            LatestVersion = 1;
        }


        protected override System.Object GetSyncObject(Revision revision)
        {
            var o = new SwatMapReport(revision.DBInfo, revision.RowID);
            o.SwatMapReportID = revision.RowID;
            return ToSyncObject(o, revision);
        }

        public System.Object ToSyncObject(SwatMapReport aircart, Revision revision)
        {
            System.Object rv = null;
            try
            {
                var o2 = new Obj_SwatMapReports_V1();
                o2.SwatMapReportID = aircart.SwatMapReportID;

                // If either the report or the revision is deleted, the payload carries only the
                // ID.
                if (aircart.Deleted == false && revision.Deleted == false)
                {
                    o2.Description = aircart.Description;
                    o2.FarmID = aircart.FarmID;
                    o2.FarmContactID = aircart.FarmContactID;
                    o2.ReportDateTicks = aircart.ReportDateTicks;
                }

                rv = o2;
            }
            catch
            {
            }
            // Null is returned when building the payload throws.
            return rv;
        }
    }
}
