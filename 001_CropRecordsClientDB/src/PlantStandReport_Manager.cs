/*
 * Extension methods on PlantStandReport that list its observations and add new ones. Listing runs
 * one query for the report's observation IDs and then builds each PlantStandReportObservation,
 * which loads itself. The add methods fill a new observation from a crop planting or a plant stand
 * observation and save it with a new revision. AddPlantStandObservationsByDate gets its source
 * rows from Farm_Manager for the report's farm and feeds them into those add methods.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace CropRecordsClientDB
{
    public static class PlantStandReport_Manager
    {
        /// <summary>
        /// Returns the report's non-deleted observations ordered by field name. The inner join
        /// drops any observation whose fieldid has no matching row in fields.
        /// </summary>
        public static List<PlantStandReportObservation> PlantStandReportObservations(this PlantStandReport plantStandReport)
        {
            List<PlantStandReportObservation> plantStandReportObservations = new List<PlantStandReportObservation>();
            List<Guid> plantStandReportObservationID = new List<Guid>();

            using (var cn = new System.Data.SQLite.SQLiteConnection(plantStandReport.DBInfo.ConnectionString))
            {
                cn.Open();

                // The SQL ORDER BY gives a first ordering. The table is then re-sorted by
                // ToNaturalNumericOrder on fieldname, and that result sets the final order of the
                // returned list.
                string SelectCommand = "SELECT fields.fieldname, plantstandreportobservations.plantstandreportobservationid " +
                    "FROM plantstandreportobservations " +
                    "INNER JOIN fields on fields.fieldid = plantstandreportobservations.fieldid " +
                    "WHERE plantstandreportid=@plantstandreportid and plantstandreportobservations.deleted=0 " +
                    "ORDER BY fields.fieldname;";

                using (var cmd = new System.Data.SQLite.SQLiteCommand(SelectCommand, cn))
                {
                    cmd.Parameters.AddWithValue("@plantstandreportid", plantStandReport.PlantStandReportID);

                    using (DataTable dt = new DataTable())
                    using (var da = new SRSQLiteDataAdapter(cmd, plantStandReport.TimingLogger))
                    {
                        da.Fill(dt);
                        if (dt != null)
                        {
                            // The sorted copy is disposed once the if block finishes.
                            using (DataTable fieldSortedDataTable = dt.ToNaturalNumericOrder("fieldname"))
                            if ((fieldSortedDataTable.Rows.Count > 0))
                            {
                                foreach (DataRow dr in fieldSortedDataTable.Rows)
                                {
                                    Guid plantStandReportObservationIDFromDB = (Guid)dr["plantstandreportobservationid"];
                                    plantStandReportObservationID.Add(plantStandReportObservationIDFromDB);
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            // The objects are built after the connection is closed. Each constructor runs its own
            // query, so a report with N observations costs N+1 queries.
            foreach (Guid PSROI in plantStandReportObservationID)
            {
                plantStandReportObservations.Add(new PlantStandReportObservation(plantStandReport.DBInfo, PSROI));
            }
            return plantStandReportObservations;
        }

        /// <summary>
        /// Adds an observation for a crop planting that points at the planting's most recent plant
        /// stand observation. When the planting has none, PlantStandObservationID stays Guid.Empty.
        /// Nothing checks for an existing entry, so repeating the call adds another row.
        /// </summary>
        public static PlantStandReportObservation AddCropPlanting(this PlantStandReport plantStandReport, CropPlanting CropPlanting)
        {
            PlantStandObservation PSO = CropPlantingManager.MostRecentPlantStandObservation(CropPlanting);
            PlantStandReportObservation PSRO = new PlantStandReportObservation(plantStandReport.DBInfo);
            PSRO.FieldID = CropPlanting.FieldID;
            if (PSO != null)
            {
                PSRO.PlantStandObservationID = PSO.PlantStandObservationID;
            }
            PSRO.CropPlantingID = CropPlanting.CropPlantingID;
            PSRO.PlantStandReportID = plantStandReport.PlantStandReportID;
            // Save() writes the row and creates a revision. Its bool result is not passed back to
            // the caller.
            PSRO.Save();
            return PSRO;
        }
        /// <summary>
        /// Adds an observation for one plant stand observation, taking the field and crop planting
        /// from that observation's CropPlanting.
        /// </summary>
        public static PlantStandReportObservation AddPlantStandObservation(this PlantStandReport plantStandReport, PlantStandObservation plantStandObservation)
        {
            PlantStandReportObservation PSRO = new PlantStandReportObservation(plantStandReport.DBInfo);
            PSRO.FieldID = plantStandObservation.CropPlanting.FieldID;
            if (plantStandObservation != null)
            {
                PSRO.PlantStandObservationID = plantStandObservation.PlantStandObservationID;
            }
            PSRO.CropPlantingID = plantStandObservation.CropPlanting.CropPlantingID;
            PSRO.PlantStandReportID = plantStandReport.PlantStandReportID;
            PSRO.Save();
            return PSRO;
        }
        /// <summary>
        /// When OnlyAddMostRecent is true, one observation is added per crop planting found for the
        /// date range, each using its latest plant stand observation. When it is false, one is
        /// added per plant stand observation scouted in the range, so a planting scouted three
        /// times gets three rows.
        /// </summary>
        public static void AddPlantStandObservationsByDate(this PlantStandReport plantStandReport, DateTime StartDate, DateTime EndDate, bool OnlyAddMostRecent)
        {
            if (OnlyAddMostRecent)
            {
                foreach (CropPlanting CP in Farm_Manager.GetCropPlantingsCheckedForPlantStandsInDateRange(plantStandReport.Farm, StartDate, EndDate))
                {
                    PlantStandReport_Manager.AddCropPlanting(plantStandReport, CP);
                }
            }
            else
            {
                foreach (Guid PSO_Guid in Farm_Manager.GetPlantStandObservationsScoutedInDateRange(plantStandReport.Farm, StartDate, EndDate))
                {
                    PlantStandObservation PSO = new PlantStandObservation(plantStandReport.DBInfo, PSO_Guid);
                    PlantStandReport_Manager.AddPlantStandObservation(plantStandReport, PSO);
                }
            }
        }
    }
}
