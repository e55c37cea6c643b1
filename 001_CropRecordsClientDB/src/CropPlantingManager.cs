/*
 * Extension methods on CropPlanting that read the planting's related records from its SQLite
 * database and derive summaries from them. Most methods open their own connection from
 * cropPlanting.DBInfo.ConnectionString and run one parameterized query keyed on CropPlantingID.
 * They fill a DataTable and turn each row into a model object, either by constructing it from its
 * id with the planting's DBInfo or by LoadFromDataRow. The aggregate methods (History,
 * CropsPlantedString, the percent-complete estimates and
 * GetPossibleCropPlantingVarietyIDsForCropPlantingHarvests) call the query methods, so one call to
 * them runs several queries in sequence. The class keeps no state between calls: everything comes
 * from the CropPlanting passed in, which supplies DBInfo, the id and the TimingLogger.
 */
using CropRecordsClientDB_Standard.Models;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The class has no fields. Each method works only from the CropPlanting argument and the
    /// database it points at, so a result reflects the database at the moment of that call.
    /// </summary>
    public static class CropPlantingManager
    {
        /// <summary>
        /// Adds a new variety to the crop planting and saves it.
        /// </summary>
        /// <param name="cropPlanting"></param>
        /// <returns></returns>
        public static CropPlantingVariety AddCropVariety(this CropPlanting cropPlanting)
        {
            var variety = new CropPlantingVariety(cropPlanting.DBInfo);
            variety.CropPlantingID = cropPlanting.CropPlantingID;
            // CropPlantingID is assigned before Save, so the saved record already carries the link
            // to this planting when the caller receives it.
            variety.Save();
            return variety;
        }

        /// <summary>
        /// Returns the planting's non-deleted spray work orders, each constructed from its id. With
        /// OnlyReleased false every such order is kept; with it true only orders whose
        /// ApprovedByConsultant is set are kept. Example: three spray orders, one of them approved,
        /// give 3 orders for false and 1 for true.
        /// </summary>
        public static List<FieldWorkOrder> RecommendedHerbicide(this CropPlanting cropPlanting, bool OnlyReleased)
        {
            var results = new List<FieldWorkOrder>();

            // SELECT * returns every column, but only fieldworkorderid is read from each row
            // below.
            var sql = "SELECT * FROM fieldworkorders WHERE cropplantingid=@cropplantingid and (deleted=0) and (issprayworkorder=1);";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            // Each call opens a new connection and owns it for the length of this using block. No
            // connection or transaction is kept between calls.
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    // SRSQLiteDataAdapter is given the planting's TimingLogger. The methods
                    // further down that use the plain SQLiteDataAdapter pass no logger.
                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        // Fill runs the command and adds one DataTable row per result row, with
                        // columns named as in the query's result.
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (var row in dt.Rows)
                            {
                                // Reads the id through the fieldworkorderid column and a direct
                                // Guid cast, not through Guid parsing of a string. The cast throws
                                // if the column is missing, DBNull, or not stored as a Guid.
                                var guid = (Guid)((DataRow)row)["fieldworkorderid"];
                                // The order is constructed before the release test, so orders that
                                // end up filtered out are still built.
                                var workOrder = new FieldWorkOrder(cropPlanting.DBInfo, guid);

                                // The two ifs below work as an OR. An order passes when release
                                // filtering is off or when the order is consultant-approved, and
                                // neither test can set PassesRelease back to false.
                                bool PassesRelease = false;
                                if (!OnlyReleased)
                                {
                                    PassesRelease = true;
                                }

                                if (workOrder.ApprovedByConsultant)
                                {
                                    PassesRelease = true;
                                }

                                if (PassesRelease)
                                {
                                    results.Add(workOrder);
                                }
                            }
                        }
                    }
                }
                // Close runs only when the block exits normally. If the query or a Guid conversion
                // throws, the using statement still disposes the connection.
                connection.Close();
            }

            return results;
        }

        /// <summary>
        /// Returns the newest non-deleted weed observation by observationdate, or null when the
        /// planting has none. Only row 0 of the descending result is used. When several rows share
        /// the top observationdate, SQLite does not define which of them comes first.
        /// </summary>
        public static WeedObservation MostRecentWeedObservation(this CropPlanting cropPlanting)
        {
            WeedObservation weedobs = null;

            var sql = "SELECT * FROM weedobservations WHERE ((cropplantingid=@cropplantingid) and (deleted=0)) ORDER BY observationdate DESC";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // new Guid(string) throws FormatException when the cell is NULL or
                            // does not hold Guid text. The exception leaves the method through the
                            // using blocks.
                            var Id = new Guid(dt.Rows[0]["weedobservationid"].ToString());

                            weedobs = new WeedObservation(cropPlanting.DBInfo,Id);
                        }
                    }
                }
                connection.Close();
            }

            return weedobs;
        }

        /// <summary>
        /// Follows the same steps as MostRecentWeedObservation, but orders by datecreatedticks, so
        /// the map with the largest tick count is returned. Returns null when no non-deleted map
        /// exists for the planting.
        /// </summary>
        public static Map3D MostRecentMap3D(this CropPlanting cropPlanting)
        {
            Map3D Map3D = null;

            var sql = "SELECT * FROM map3ds WHERE ((cropplantingid=@cropplantingid) and (deleted=0)) ORDER BY datecreatedticks DESC";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            var Id = new Guid(dt.Rows[0]["map3did"].ToString());

                            Map3D = new Map3D(cropPlanting.DBInfo, Id);
                        }
                    }
                }
                connection.Close();
            }

            return Map3D;
        }

        /// <summary>
        /// Lists every non-deleted weed observation with the newest observationdate first, each
        /// constructed from its id. When there are none it returns an empty list, not null. History
        /// calls this method and keeps this order within its weed-observation block.
        /// </summary>
        public static List<WeedObservation> WeedObservations(this CropPlanting cropPlanting)
        {

            var weedobservations = new List<WeedObservation>();

            var sql = "SELECT * FROM weedobservations WHERE ((cropplantingid=@cropplantingid) and (deleted=0)) ORDER BY observationdate DESC";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                // A row whose weedobservationid cannot be read as a Guid throws
                                // here, and the observations gathered so far are lost with the
                                // exception.
                                var Id = new Guid(row["weedobservationid"].ToString());

                                weedobservations.Add( new WeedObservation(cropPlanting.DBInfo,Id));
                            }
                        }
                    }
                }
                connection.Close();
            }

            return weedobservations;
        }

        /// <summary>
        /// Returns the newest non-deleted plant stand observation by observationdateticks, taken
        /// from row 0 of the descending result. Returns null when there is none.
        /// </summary>
        public static PlantStandObservation MostRecentPlantStandObservation(this CropPlanting cropPlanting)
        {
            PlantStandObservation stand = null;

            var sql = "SELECT * FROM plantstandobservations WHERE ((cropplantingid=@cropplantingid) and (deleted=0)) ORDER BY observationdateticks DESC";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            var Id = new Guid(dt.Rows[0]["plantstandobservationid"].ToString());

                            stand = new PlantStandObservation(cropPlanting.DBInfo, Id);
                        }
                    }
                }
                connection.Close();
            }

            return stand;
        }

        /// <summary>
        /// Returns the newest non-deleted variable-rate zone observation by observationdateticks,
        /// taken from row 0 of the descending result. Returns null when there is none.
        /// </summary>
        public static VRZoneObservation MostRecentVRZoneObservation(this CropPlanting cropPlanting)
        {
            VRZoneObservation zoneobs = null;

            var sql = "SELECT * FROM vrzoneobservations WHERE ((cropplantingid=@cropplantingid) and (deleted=0)) ORDER BY observationdateticks DESC";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            var Id = new Guid(dt.Rows[0]["vrzoneobservationid"].ToString());

                            zoneobs = new VRZoneObservation(cropPlanting.DBInfo, Id);
                        }
                    }
                }
                connection.Close();
            }

            return zoneobs;
        }

        /// <summary>
        /// Builds a comma-separated list with one name per non-deleted variety, in the order
        /// Varieties returns them. Varieties runs one query, then each variety's crop name is
        /// fetched through CropPlantingVarietyManager.Variety. With no varieties the result is an
        /// empty string.
        /// </summary>
        public static string CropsPlantedString(this CropPlanting cropPlanting)
        {
            var crops = "";
            var cnt = 0;
            foreach (var variety in Varieties(cropPlanting))
            {
                // cnt counts the names already written, so the separator goes before every name
                // except the first. Example: names Wheat and Oats give "Wheat, Oats".
                if (cnt > 0)
                {
                    crops += ", ";
                }
                var sCrop = CropPlantingVarietyManager.Variety(variety).Crop.CropName;
                // When the crop name is empty, the variety's CropAndVarietyPlantedString is used
                // instead, so a variety without a crop name still contributes its own text.
                if (sCrop == "")
                {
                    sCrop = variety.CropAndVarietyPlantedString;
                }
                crops += sCrop;
                cnt++;
            }
            return crops;

        }


        /* FERTILITY PLANS */

        public static List<FertilityPlanCropPlanting> FertilityPlanCropPlantings(this CropPlanting cropPlanting)
        {
            // Returns this planting's links to fertility plans. Deleted links are skipped, and so
            // are links whose plan is deleted.
            var objects = new List<FertilityPlanCropPlanting>();

            // The INNER JOIN drops links whose plan row is missing or deleted. GROUP BY
            // fertilityplanid keeps one row per plan. If one plan has several matching link rows,
            // SQLite takes the bare selected columns from one of them without defining which. Rows
            // come back ordered by plan id.
            var sql = "SELECT fertilityplancropplantings.* FROM fertilityplancropplantings INNER JOIN fertilityplans on fertilityplancropplantings.fertilityplanid = fertilityplans.fertilityplanid WHERE fertilityplancropplantings.cropplantingid=@cropplantingid and fertilityplancropplantings.deleted = 0 and fertilityplans.deleted=0 GROUP By fertilityplancropplantings.fertilityplanid ORDER BY fertilityplancropplantings.fertilityplanid";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var c = new FertilityPlanCropPlanting(cropPlanting.DBInfo);
                                // Each object is filled directly from its row, so the columns
                                // selected by fertilityplancropplantings.* must be the ones
                                // LoadFromDataRow reads.
                                c.LoadFromDataRow(row);

                                objects.Add(c);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return objects;
        }

        /// <summary>
        /// Loads each non-deleted variety of the planting from its own row with LoadFromDataRow.
        /// The query has no ORDER BY, so the order is whatever SQLite returns. CropsPlantedString
        /// and GetPossibleCropPlantingVarietyIDsForCropPlantingHarvests both depend on this list.
        /// </summary>
        public static List<CropPlantingVariety> Varieties(this CropPlanting cropPlanting)
        {
            var varieties = new List<CropPlantingVariety>();

            var sql = "SELECT * FROM cropplantingvarieties WHERE cropplantingid=@cropplantingid and deleted = 0";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["cropplantingvarietyid"].ToString());
                                var fwo = new CropPlantingVariety(cropPlanting.DBInfo);
                                fwo.LoadFromDataRow(row);

                                varieties.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return varieties;
        }

        /// <summary>
        /// Returns every non-deleted work order of the planting, whatever its type and including
        /// cancelled ones. The overload that takes ShowCancelled can leave cancelled orders out.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrders(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            // Only the id column is selected. Each FieldWorkOrder is then constructed from that id
            // with the planting's DBInfo.
            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Returns non-deleted orders flagged isseedworkorder=1. EstimateSeedingPercentComplete
        /// sums the acres of these orders' field operations.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithSeeding(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and isseedworkorder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Runs the same query as HarvestWorkOrders: non-deleted orders with isharvestworkorder=1.
        /// EstimateHarvestingPercentComplete uses this one, and History uses HarvestWorkOrders.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithHarvesting(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and isharvestworkorder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// With ShowCancelled true, the query is the same as in the parameterless FieldWorkOrders.
        /// With it false, an order is also dropped when either cancelledbyconsultant or
        /// cancelledbyfarmer is not 0, so an order cancelled by only one side is still left out.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrders(this CropPlanting cropPlanting, bool ShowCancelled)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0";
            if(!ShowCancelled)
            {
                // A NULL in either cancelled column also excludes the row, because NULL = 0 is not
                // true in SQL.
                sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and (deleted = 0) and (cancelledbyconsultant=0) and (cancelledbyfarmer=0)";
            }
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Returns every non-deleted field operation whose own cropplantingid is this planting, of
        /// any kind. Spray and harvest operations are included.
        /// </summary>
        public static List<FieldOperation> FieldOperations(this CropPlanting cropPlanting)
        {
            var fieldOperations = new List<FieldOperation>();

            var sql = "SELECT fieldoperationid FROM fieldoperations WHERE cropplantingid=@cropplantingid and deleted = 0";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldoperationid"].ToString());
                                var fwo = new FieldOperation(cropPlanting.DBInfo, Id);

                                fieldOperations.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldOperations;
        }

        /// <summary>
        /// Returns non-deleted work orders of the planting that are flagged isfieldworkworkorder=1.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithFieldWork(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and isfieldworkworkorder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        public static List<FieldOperation> FieldOperationsWithFieldWork(this CropPlanting cropPlanting)
        {
            var fieldOperations = new List<FieldOperation>();

            // The flag is checked on the fieldoperations table itself, not through the operation's
            // work order. SQLite matches column names without regard to case, so
            // IsFieldWorkWorkOrder is the same name as isfieldworkworkorder.
            var sql = "SELECT fieldoperationid FROM fieldoperations WHERE cropplantingid=@cropplantingid and deleted = 0 and IsFieldWorkWorkOrder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldoperationid"].ToString());
                                var fwo = new FieldOperation(cropPlanting.DBInfo, Id);

                                fieldOperations.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldOperations;
        }

        /// <summary>
        /// Returns non-deleted work orders of the planting that are flagged
        /// isvariablerateworkorder=1.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithVariableRate(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and isvariablerateworkorder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Joins each operation to its work order and keeps operations whose order has
        /// isharvestworkorder=1. The planting and deleted filters apply to the operation side, and
        /// the work order's own deleted flag is not tested. An operation with no matching work
        /// order row drops out of the inner join.
        /// </summary>
        public static List<FieldOperation> HarvestOperations(this CropPlanting cropPlanting)
        {
            var fieldOperations = new List<FieldOperation>();

            var sql = "SELECT fieldoperationid FROM fieldoperations inner join fieldworkorders on fieldoperations.fieldworkorderid = fieldworkorders.fieldworkorderid  WHERE fieldoperations.cropplantingid=@cropplantingid and fieldoperations.deleted = 0 and fieldworkorders.isharvestworkorder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldoperationid"].ToString());
                                var fwo = new FieldOperation(cropPlanting.DBInfo, Id);

                                fieldOperations.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldOperations;
        }

        /// <summary>
        /// Returns the same set as FieldWorkOrdersWithHarvesting. History takes its harvest
        /// work-order entries from this method.
        /// </summary>
        public static List<FieldWorkOrder> HarvestWorkOrders(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and isharvestworkorder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }

        /// <summary>
        /// Unlike HarvestOperations, this matches the planting on fieldworkorders.cropplantingid.
        /// An operation is therefore selected by the planting of its spray work order, not by its
        /// own cropplantingid column. Only the operation's deleted flag is tested.
        /// </summary>
        public static List<FieldOperation> FieldOperationsWithSprays(this CropPlanting cropPlanting)
        {
            var fieldOperations = new List<FieldOperation>();

            var sql = "SELECT fieldoperationid FROM fieldoperations inner join fieldworkorders ON fieldoperations.fieldworkorderid = fieldworkorders.fieldworkorderid WHERE (fieldworkorders.cropplantingid=@cropplantingid) and (fieldoperations.deleted=0) and (fieldworkorders.issprayworkorder=1) ";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldoperationid"].ToString());
                                var fwo = new FieldOperation(cropPlanting.DBInfo, Id);

                                fieldOperations.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldOperations;
        }

        public static List<FieldWorkOrder> FieldWorkOrdersWithSpray(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            // The LEFT OUTER JOIN keeps spray orders that have no priority row, and IFNULL turns
            // their missing priority and sort order into 0, so they rank after any order with a
            // positive priority. Orders are sorted by priority descending, then by sort order. An
            // order with several priority rows produces one result row, and so one list entry, for
            // each of those rows.
            var sql = "SELECT fieldworkorders.fieldworkorderid, IFNULL(fieldworkorderpriorities.priority,0) as priority1, IFNULL(fieldworkorderpriorities.sortorder,0) as sortorder1 FROM fieldworkorders LEFT OUTER JOIN fieldworkorderpriorities on fieldworkorders.fieldworkorderid = fieldworkorderpriorities.fieldworkorderid WHERE fieldworkorders.cropplantingid=@cropplantingid and fieldworkorders.deleted = 0 and fieldworkorders.issprayworkorder=1 ORDER BY priority1 DESC, sortorder;";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                // The selected column fieldworkorders.fieldworkorderid appears in
                                // the DataTable under its plain column name, which is the name
                                // read here.
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }


        public static List<VariableRatePrescription> VariableRatePrescriptions(this CropPlanting cropPlanting)
        {
            // The parameterless form uses the unordered query.
            return VariableRatePrescriptions(cropPlanting, false);
        }

        /// <summary>
        /// With Descending true, prescriptions come back newest prescriptiondate first. With false,
        /// the query has no ORDER BY and the order is whatever SQLite returns.
        /// </summary>
        public static List<VariableRatePrescription> VariableRatePrescriptions(this CropPlanting cropPlanting, bool Descending)
        {
            var variableRatePrescriptions = new List<VariableRatePrescription>();

            var sql = "SELECT variablerateprescriptionid FROM variablerateprescriptions WHERE cropplantingid=@cropplantingid and deleted = 0";
            if(Descending)
            {
                sql = "SELECT variablerateprescriptionid FROM variablerateprescriptions WHERE cropplantingid=@cropplantingid and deleted = 0 ORDER BY prescriptiondate desc";
            }
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                // Each prescription is constructed from its id with the planting's
                                // DBInfo. Only the id column was selected.
                                var Id = new Guid(row["variablerateprescriptionid"].ToString());
                                var fwo = new VariableRatePrescription(cropPlanting.DBInfo,Id);

                                variableRatePrescriptions.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return variableRatePrescriptions;
        }

        /// <summary>
        /// Builds one flat list from seven queries run in turn: weed observations, all work orders,
        /// all operations, harvest work orders, harvest operations, spray work orders and spray
        /// operations. Entries stay grouped by source in that order and are not sorted by date. The
        /// general lists contain the typed ones, so a harvest or spray work order, or a harvest
        /// operation, appears twice, once under each type.
        /// </summary>
        public static List<CropPlantingHistoryStruct> History(this CropPlanting cropPlanting)
        {
            var cropPlantingHistories = new List<CropPlantingHistoryStruct>();

            var weedObservations = cropPlanting.WeedObservations();
            foreach (var observation in weedObservations)
            {
                // Each entry records the source type, the operator's full name from the record's
                // FarmContact, the record's id and one date.
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.WeedObservation;
                history.Operator = observation.FarmContact.Contact.FullName;
                history.OperationID = observation.WeedObservationID;
                history.OperationDate = observation.ObservationDate;

                cropPlantingHistories.Add(history);
            }

            var fieldWorkOrders = cropPlanting.FieldWorkOrders();
            foreach (var fieldWorkOrder in fieldWorkOrders)
            {
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.FieldWorkOrder;
                history.Operator = fieldWorkOrder.FarmContact.Contact.FullName;
                history.OperationID = fieldWorkOrder.FieldWorkOrderID;
                // General work orders are dated by WorkOrderDate, while the harvest and spray
                // work-order entries below use WindowStart. The two entries for one order can
                // therefore carry different dates.
                history.OperationDate = fieldWorkOrder.WorkOrderDate;

                cropPlantingHistories.Add(history);
            }

            var fieldOperations = cropPlanting.FieldOperations();
            foreach (var fieldOperation in fieldOperations)
            {
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.FieldOperation;
                history.Operator = fieldOperation.FarmContact.Contact.FullName;
                history.OperationID = fieldOperation.FieldOperationID;
                // Operations of every kind, including the harvest and spray ones below, are dated
                // by EndTimeStamp.
                history.OperationDate = fieldOperation.EndTimeStamp;

                cropPlantingHistories.Add(history);
            }

            var harvestWorkOrders = cropPlanting.HarvestWorkOrders();
            foreach (var harvest in harvestWorkOrders)
            {
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.HarvestWorkOrder;
                history.Operator = harvest.FarmContact.Contact.FullName;
                history.OperationID = harvest.FieldWorkOrderID;
                history.OperationDate = harvest.WindowStart;

                cropPlantingHistories.Add(history);
            }

            var harvestOperations = cropPlanting.HarvestOperations();
            foreach (var harvest in harvestOperations)
            {
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.HarvestOperation;
                history.Operator = harvest.FarmContact.Contact.FullName;
                history.OperationID = harvest.FieldOperationID;
                history.OperationDate = harvest.EndTimeStamp;

                cropPlantingHistories.Add(history);
            }

            var sprayWorkOrders = cropPlanting.FieldWorkOrdersWithSpray();
            foreach (var spray in sprayWorkOrders)
            {
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.SprayWorkOrder;
                history.Operator = spray.FarmContact.Contact.FullName;
                history.OperationID = spray.FieldWorkOrderID;
                history.OperationDate = spray.WindowStart;
                // Only the two spray blocks set Description. The other entries keep whatever value
                // the constructor gave it.
                history.Description = "";

                cropPlantingHistories.Add(history);
            }

            var sprayOperations = cropPlanting.FieldOperationsWithSprays();
            foreach (var spray in sprayOperations)
            {
                CropPlantingHistoryStruct history = new CropPlantingHistoryStruct();

                history.OperationType = CropPlantingHistoryType.SprayApplication;
                history.Operator = spray.FarmContact.Contact.FullName;
                history.OperationID = spray.FieldOperationID;
                history.OperationDate = spray.EndTimeStamp;
                history.Description = "";

                cropPlantingHistories.Add(history);
            }



            return cropPlantingHistories;
        }

        /// <summary>
        /// Sums Acres over every field operation of every seeding work order and gives the total as
        /// a percentage of the planting's Acres. Example: operations of 30 and 50 acres on a
        /// 160-acre planting give 100 × 80 / 160 = 50. The result has no upper cap, so overlapping
        /// passes can push it past 100.
        /// </summary>
        public static short EstimateSeedingPercentComplete(this CropPlanting cropPlanting)
        {
            var acresDone = 0.0;

            var seedingOperations = cropPlanting.FieldWorkOrdersWithSeeding();
            foreach (var fieldWorkOrder in seedingOperations)
            {
                // FieldOperations is called once per seeding order, so the number of queries grows
                // with the number of orders.
                var fieldOperations = fieldWorkOrder.FieldOperations();
                foreach (var fieldOperation in fieldOperations)
                {
                    acresDone += fieldOperation.Acres;
                }
            }

            // Convert.ToInt16 rounds to the nearest whole number, with halves going to the even
            // one (12.5 gives 12). It throws OverflowException for values outside the Int16 range
            // or for NaN. A planting with 0 Acres makes this quotient infinity or NaN, so the call
            // throws.
            return Convert.ToInt16(100.0 * (acresDone / cropPlanting.Acres));
        }

        /// <summary>
        /// Uses the same calculation over harvest work orders. Example: operations totalling 120
        /// acres on a 150-acre planting give 80. The same rounding and the same OverflowException
        /// on 0 Acres apply.
        /// </summary>
        public static short EstimateHarvestingPercentComplete(this CropPlanting cropPlanting)
        {
            var acresDone = 0.0;

            var harvestingOperations = cropPlanting.FieldWorkOrdersWithHarvesting();
            foreach (var fieldWorkOrder in harvestingOperations)
            {
                var fieldOperations = fieldWorkOrder.FieldOperations();
                foreach (var fieldOperation in fieldOperations)
                {
                    acresDone += fieldOperation.Acres;
                }
            }
            
            return Convert.ToInt16(100.0 * (acresDone / cropPlanting.Acres));
        }

        /// <summary>
        /// Returns non-deleted work orders of the planting that are flagged
        /// IsFertilizerWorkOrder=1.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithFertilizer(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and IsFertilizerWorkOrder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }
        /// <summary>
        /// With IncludeCropPlantingVarietyYields false, only yields whose cropplantingvarietyid
        /// equals Guid.Empty are returned. With it true, every non-deleted yield of the planting is
        /// returned, whatever its variety.
        /// </summary>
        public static List<CropPlantingYield> CropPlantingYields(this CropPlanting cropPlanting,bool IncludeCropPlantingVarietyYields)
        {
            var list = new List<CropPlantingYield>();

            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            var sql = "SELECT cropplantingyieldid FROM cropplantingyields WHERE ((cropplantingvarietyid=@cropplantingvarietyid) and (cropplantingid=@cropplantingid) and (deleted=0))";
            if (IncludeCropPlantingVarietyYields)
            {
                sql = "SELECT cropplantingyieldid FROM cropplantingyields WHERE ((cropplantingid=@cropplantingid) and (deleted=0))";
            }
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    // Both parameters are added whichever query was chosen. @cropplantingvarietyid
                    // appears only in the first query.
                    cmd.Parameters.AddWithValue("@cropplantingvarietyid", Guid.Empty);
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["cropplantingyieldid"].ToString());

                                list.Add(new CropPlantingYield(cropPlanting.DBInfo,Id));
                            }
                        }
                    }
                }
                connection.Close();
            }

            return list;
        }
        /// <summary>
        /// Returns a list of CropPlantingVariety IDs that would be valid for CropPlantingHarvest Variety choices
        /// </summary>
        /// <param name="cropPlanting"></param>
        /// <returns></returns>
        public static List<Guid> GetPossibleCropPlantingVarietyIDsForCropPlantingHarvests(this CropPlanting cropPlanting)
        {
            List<Guid> retval = new List<Guid>();

            // What the method returns depends on the number of varieties. With none, the list is
            // empty. With one, the list holds that variety's id only while the planting has no
            // yield at all. With several, it holds each variety that has no yield, plus Guid.Empty
            // when no yield is stored under Guid.Empty. Example: varieties A and B with a yield
            // only for A give [B, Guid.Empty]; adding a yield under Guid.Empty then gives [B].
            var varieties = cropPlanting.Varieties();
            // Passing true loads yields for every variety, so the tests below see all of them.
            var cropPlantingYields = cropPlanting.CropPlantingYields(true);
            if (varieties.Count == 1)
            {
                // With a single variety, any existing yield removes that variety from the choices,
                // even a yield stored under Guid.Empty or under another variety id.
                if (cropPlantingYields.Count == 0)
                {
                    retval.Add(varieties[0].CropPlantingVarietyID);
                }
            }
            else if (varieties.Count > 1)
            {
                {
                    foreach (var cropplantingvariety in varieties)
                    {
                        // A variety is left out as soon as at least one yield carries its id.
                        if(cropPlantingYields.Where(t => t.CropPlantingVarietyID == cropplantingvariety.CropPlantingVarietyID).ToList().Count == 0)
                        { 
                            retval.Add(cropplantingvariety.CropPlantingVarietyID);
                        }
                    }

                    if(cropPlantingYields.Where(t => t.CropPlantingVarietyID == Guid.Empty).ToList().Count == 0)
                    {
                        retval.Add(Guid.Empty);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns non-deleted work orders of the planting that are flagged
        /// IsWeedObservationWorkOrder=1, whatever their completion or cancellation state.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrdersWithScouting(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and deleted = 0 and IsWeedObservationWorkOrder=1";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }
        public static List<FieldWorkOrder> FieldWorkOrdersWithScouting_OpenOnly(this CropPlanting cropPlanting)
        {
            var fieldWorkOrders = new List<FieldWorkOrder>();

            // Adds four filters to the scouting query: the order must not be completed, completed
            // with changes, cancelled by the farmer, or cancelled by the consultant. Each flag
            // must equal 0, so a NULL flag also excludes the order.
            var sql = "SELECT fieldworkorderid FROM fieldworkorders WHERE cropplantingid=@cropplantingid and fieldworkorders.deleted = 0 and IsWeedObservationWorkOrder=1 and fieldworkorders.completed=0 and fieldworkorders.completedwithchanges=0 and fieldworkorders.cancelledbyfarmer=0 and fieldworkorders.cancelledbyconsultant=0";

            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                var Id = new Guid(row["fieldworkorderid"].ToString());
                                var fwo = new FieldWorkOrder(cropPlanting.DBInfo, Id);

                                fieldWorkOrders.Add(fwo);
                            }
                        }
                    }
                }
                connection.Close();
            }

            return fieldWorkOrders;
        }


        /// <summary>
        /// Lists the planting's non-deleted prescription exports, oldest first by
        /// exporttimestampticks.
        /// </summary>
        public static List<VariableRatePrescriptionExport> VariableRatePrescriptionExports(this CropPlanting cropPlanting)
        {
            var rxs = new List<VariableRatePrescriptionExport>();

            var sql = "SELECT variablerateprescriptionexportid FROM variablerateprescriptionexports WHERE cropplantingid=@cropplantingid and (variablerateprescriptionexports.deleted = 0) order by exporttimestampticks;";
            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (var row in dt.Rows)
                            {
                                // Most list methods here rebuild the Guid from the cell's text.
                                // This one casts the cell to Guid directly, so it depends on the
                                // adapter giving the column a Guid type and throws when it does
                                // not.
                                var guid = (Guid)((DataRow)row)["variablerateprescriptionexportid"];
                                rxs.Add(new VariableRatePrescriptionExport(cropPlanting.DBInfo, guid));
                            }
                        }
                    }
                }
                connection.Close();
            }

            return rxs;
        }

        /// <summary>
        /// Scales the planting's Acres by the field's ratio of GPS acres to nominal acres. Example:
        /// an 80-acre planting in a field of 160 nominal and 150 GPS acres gives 80 × 150 / 160 =
        /// 75. When AcresNominal is 0 the ratio cannot be formed, and the whole field's AcresGPS is
        /// returned.
        /// </summary>
        public static double EstimatedAcresGPS(this CropPlanting cropPlanting)
        {
            var retval = 0.0;

            // Field is read once into a local, so both branches use the same object.
            Field field = cropPlanting.Field;
            if (field.AcresNominal != 0)
            {
                // AcresNominal is converted to double, so the division is done in floating point.
                retval = (cropPlanting.Acres * field.AcresGPS / Convert.ToDouble(field.AcresNominal));
            }
            else
            {
                retval = field.AcresGPS;
            }

            return retval;
        }

        /// <summary>
        /// Returns an empty list when the planting has no fertility plan link. Otherwise it returns
        /// that link's blends, extended by FertilityPlanCropPlantingBlend_Manager.
        /// </summary>
        public static List<FertilityPlanCropPlantingBlendExtended> GetFertilityPlanCropPlantingBlendExtendeds(this CropPlanting cropPlanting)
        {
            List<FertilityPlanCropPlantingBlendExtended> retval = new List<FertilityPlanCropPlantingBlendExtended>();

            // A null result passes the cast and takes the empty-list path. An object of an
            // incompatible type makes the cast throw InvalidCastException.
            var fpcp = (FertilityPlanCropPlanting)cropPlanting.GetFertilityPlanCropPlanting();
            if (fpcp != null)
            {
                retval = FertilityPlanCropPlantingBlend_Manager.GetFertilityPlanCropPlantingBlendExtendeds(fpcp.FertilityPlanCropPlantingBlends());
            }

            return retval;
        }

        /// <summary>
        /// Grants write access only when the contact's farm-contact record on the planting's farm
        /// exists in the database and is marked consultant or farmer. Every other case returns
        /// false, including a null lookup result.
        /// </summary>
        public static bool UserHasWriteAccess(this CropPlanting cropplanting, Contact contact)
        {
            bool retval = false;

            // A Farm_Desktop is built from the planting's FarmID only to look up this contact's
            // farm-contact record.
            var farmContact = new Farm_Desktop(cropplanting.DBInfo, cropplanting.FarmID).GetFarmContact(contact);
            if ((farmContact != null) && (farmContact.ExistsInDatabase))
            {
                if (farmContact.IsConsultant || farmContact.IsFarmer)
                {
                    retval = true;
                }
            }

            return retval;
        }

        #region CropPlantingSummaryImages
        /// <summary>
        /// Finds this planting's newest summary image with the given type and name, ordered by
        /// imagedateticks. The query has no deleted filter, so deleted rows are candidates too.
        /// </summary>
        public static CropPlantingSummaryImage CropPlantingSummaryImage(this CropPlanting cropPlanting, string summaryImageType, string summaryImageName)
        {
            CropPlantingSummaryImage retval = null;

            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            var sql = "SELECT * FROM cropplantingsummaryimages WHERE cropplantingid=@cropplantingid and summaryimagetype=@summaryimagetype and summaryimagename=@summaryimagename order by imagedateticks desc";
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);
                    cmd.Parameters.AddWithValue("@summaryimagetype", summaryImageType);
                    cmd.Parameters.AddWithValue("@summaryimagename", summaryImageName);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            var rw = dt.Rows[0];

                            var objItem = new CropPlantingSummaryImage(cropPlanting.DBInfo);
                            objItem.LoadFromDataRow(rw);

                            retval = objItem;
                        }
                    }
                }
                connection.Close();
            }

            // When no row matches, a new object is returned with the planting id, type and name
            // already set. This method calls no Save on it, and it never returns null.
            if (retval == null)
            {
                retval = new CropPlantingSummaryImage(cropPlanting.DBInfo);
                retval.CropPlantingID = cropPlanting.CropPlantingID;
                retval.SummaryImageType = summaryImageType;
                retval.SummaryImageName = summaryImageName;
            }
            return retval;
        }
        #endregion //CropPlantingSummaryImages

        #region YPPReports
        /// <summary>
        /// Returns the planting's report row, or a new object carrying only the planting id when
        /// there is none, so the result is never null. The query has no ORDER BY and no deleted
        /// filter. If the planting has more than one row, which one lands in row 0 is not defined.
        /// </summary>
        public static YPPReport YPPReport(this CropPlanting cropPlanting)
        {
            YPPReport retval = null;

            var _connectionString = cropPlanting.DBInfo.ConnectionString;
            var sql = "SELECT * FROM yppreports WHERE cropplantingid=@cropplantingid";
            using (var connection = new SQLiteConnection(_connectionString))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                    using (DataTable dt = new DataTable())
                    using (var adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            var rw = dt.Rows[0];

                            var objItem = new YPPReport(cropPlanting.DBInfo);
                            objItem.LoadFromDataRow(rw);

                            retval = objItem;
                        }
                    }
                }
                connection.Close();
            }

            // The fallback object gets only CropPlantingID. This method calls no Save, so writing
            // it is left to the caller.
            if (retval == null)
            {
                retval = new YPPReport(cropPlanting.DBInfo);
                retval.CropPlantingID = cropPlanting.CropPlantingID;
            }
            return retval;
        }
        #endregion //YPPReports
    }
}
