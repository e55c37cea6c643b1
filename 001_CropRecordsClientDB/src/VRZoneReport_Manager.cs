/*
 * Extension methods that read and build the observation list of a VR zone report.
 * VRZoneReportObservations returns the report's non-deleted observations ordered by field name,
 * building each one as a separate object. The Add methods create one VRZoneReportObservation
 * linked to the report, fill in the field, crop planting and zone observation IDs, and save it at
 * once. AddVRZoneObservationsByDate gets the source records for a date range from Farm_Manager and
 * calls one of the Add methods for each.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class VRZoneReport_Manager
    {
        /// <summary>
        /// The inner join drops observations whose fieldid has no matching fields row. The rows
        /// first come back in the SQL's plain text order by fieldname, then pass through
        /// DataTable_Helper.ToNaturalNumericOrder on fieldname, and that result's order is the
        /// order returned. Each entry is built from its ID by the VRZoneReportObservation
        /// constructor.
        /// </summary>
        public static List<VRZoneReportObservation> VRZoneReportObservations(this VRZoneReport fieldScoutingReport)
        {
            List<VRZoneReportObservation> ret = new List<VRZoneReportObservation>();
            string stm = "SELECT fields.fieldname, vrzonereportobservations.vrzonereportobservationid FROM vrzonereportobservations INNER JOIN fields on fields.fieldid = vrzonereportobservations.fieldid WHERE vrzonereportid=@vrzonereportid and vrzonereportobservations.deleted=0 ORDER BY fields.fieldname;";
            using (var con = new SQLiteConnection(fieldScoutingReport.DBInfo.ConnectionString))
            {
                con.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(stm, con))
                {
                    cmd.Parameters.AddWithValue("@vrzonereportid", fieldScoutingReport.VRZoneReportID);
                    using (var dt = new DataTable())
                    {
                        using (var sda = new SRSQLiteDataAdapter(cmd, fieldScoutingReport.TimingLogger))
                        {
                            sda.Fill(dt);
                            if (dt != null)
                            {
                                using (var ddtp = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname"))
                                {
                                    if (ddtp.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr1 in ddtp.Rows)
                                        {
                                            Guid VRZoneReportObservationID = (Guid)dr1["vrzonereportobservationid"];
                                            ret.Add(new VRZoneReportObservation(fieldScoutingReport.DBInfo, VRZoneReportObservationID));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                con.Close();
            }
            return ret;
        }

        /// <summary>
        /// Uses the planting's most recent VR zone observation; when there is none,
        /// VRZoneObservationID keeps the new object's default. Nothing checks for an existing
        /// entry, so adding the same planting twice saves two rows.
        /// </summary>
        public static VRZoneReportObservation AddCropPlanting(this VRZoneReport vrZoneReport, CropPlanting CropPlanting)
        {
            VRZoneObservation vrZoneObservation = CropPlantingManager.MostRecentVRZoneObservation(CropPlanting);
            VRZoneReportObservation retval = new VRZoneReportObservation(vrZoneReport.DBInfo);
            retval.FieldID = CropPlanting.FieldID;
            if (vrZoneObservation != null)
            {
                retval.VRZoneObservationID = vrZoneObservation.VRZoneObservationID;
            }
            retval.CropPlantingID = CropPlanting.CropPlantingID;
            retval.VRZoneReportID = vrZoneReport.VRZoneReportID;
            retval.Save();
            return retval;
        }

        /// <summary>
        /// Field and crop planting come from the observation's CropPlanting, and the new row is
        /// saved immediately without any duplicate check.
        /// </summary>
        public static VRZoneReportObservation AddVRZoneObservation(this VRZoneReport vrZoneReport, VRZoneObservation vrZoneObservation)
        {
            VRZoneReportObservation retval = new VRZoneReportObservation(vrZoneReport.DBInfo);
            retval.FieldID = vrZoneObservation.CropPlanting.FieldID;
            if (vrZoneObservation != null)
            {
                retval.VRZoneObservationID = vrZoneObservation.VRZoneObservationID;
            }
            retval.CropPlantingID = vrZoneObservation.CropPlanting.CropPlantingID;
            retval.VRZoneReportID = vrZoneReport.VRZoneReportID;
            retval.Save();
            return retval;
        }
        /// <summary>
        /// OnlyAddMostRecent true adds one entry, with its latest observation, per planting
        /// returned by GetCropPlantingsCheckedForVRZonesInDateRange. False adds an entry for every
        /// observation ID returned for the range, so a planting can appear more than once.
        /// </summary>
        public static void AddVRZoneObservationsByDate(this VRZoneReport vrZoneReport, DateTime StartDate, DateTime EndDate, bool OnlyAddMostRecent)
        {
            if (OnlyAddMostRecent)
            {
                List<CropPlanting> CropPlantings = Farm_Manager.GetCropPlantingsCheckedForVRZonesInDateRange(vrZoneReport.Farm, StartDate, EndDate);
                foreach (CropPlanting cropPlanting in CropPlantings)
                {
                    AddCropPlanting(vrZoneReport, cropPlanting);
                }
            }
            else
            {
                List<Guid> vrZonesObservationIDs = Farm_Manager.GetVRZoneObservationsScoutedInDateRange(vrZoneReport.Farm, StartDate, EndDate);
                foreach (Guid vrZonesObservationID in vrZonesObservationIDs)
                {
                    // Each ID is loaded into a full VRZoneObservation, because
                    // AddVRZoneObservation reads its CropPlanting.
                    VRZoneObservation vrZoneObservation = new VRZoneObservation(vrZoneReport.DBInfo,vrZonesObservationID);
                    AddVRZoneObservation(vrZoneReport, vrZoneObservation);
                }
            }
        }
    }
}
