/*
 * Builds per-planting status lists for one farm and crop year, with one method per kind of work:
 * seeding, general field work, harvest, spraying, fertilizing and variable rate. Each method runs
 * one grouped SQLite query. The query lists the farm's active, undeleted plantings for the year
 * and counts each planting's open work orders of that kind. The rows are reordered naturally by
 * field name, and only the planting id and count are kept in a dictionary. A CropPlanting is then
 * loaded per id and its field, crop year and crop description are copied into a result struct,
 * along with open-job count text and, for seeding and harvest, percent-complete text. The query
 * and the loads both run while holding the DatabaseLocker type lock, so these calls are serialized
 * with any other code taking that lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Xml.XPath;
using SkiaSharp;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {
        #region Crop Planting Seeding Status
        /// <summary>
        /// Returns a list of the crop plantings for the supplied crop year. 
        /// </summary>
        /// <param name="CropYear">The crop year to get the crop plantings.</param>
        public static List<CropPlantingSeedingStatusStruct> GetCropPlantingsForCropYearWithSeedingStatus(this Farm_Desktop farm, int CropYear)
        {
            // Result list; it is returned empty, not null, when the query yields no rows.
            List< CropPlantingSeedingStatusStruct> Output = new List< CropPlantingSeedingStatusStruct>();
            // Maps each planting id to its open seeding work order count; filled from the query
            // rows, then walked to build the output.
            Dictionary<Guid, long> OpenWorkOrders = new Dictionary<Guid, long>();
            long OpenWorkOrderCount = 0;

            // The work-order filters sit in the LEFT OUTER JOIN's ON clause rather than in WHERE,
            // so a planting with no matching order still yields one row, and
            // count(fieldworkorderid) skips that row's null id and gives 0. Moving those filters
            // into WHERE would drop every planting without an open seeding order. An order counts
            // as open here when it is not deleted, not cancelled by either party and not completed
            // in either way. The farmfieldsettings join keeps only fields with an active,
            // undeleted setting for this farm.
            string SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, " +"cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname, " +
                "count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed == 0)AND(fieldworkorders.completedwithchanges==0)" +
                "AND(fieldworkorders.isseedworkorder==1) " +
                "WHERE (((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1))" +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname " +
                "ORDER BY fieldname";



            // Locking on the DatabaseLocker type makes every caller that locks the same type wait,
            // so neither the query nor the CropPlanting loads below overlap with them; the lock
            // covers both phases.
            lock (typeof(DatabaseLocker))
            {
                // A new connection per call, built from the farm's connection string and disposed
                // when the using block ends.
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = new SQLiteCommand(SQLComm, conn))
                    {
                        // Both values are passed as parameters rather than spliced into the SQL;
                        // @farmid is used only by the farmfieldsettings join.
                        comm.Parameters.AddWithValue("@farmid", farm.FarmID);
                        comm.Parameters.AddWithValue("@cropyear",CropYear );

                        using (DataTable plantings = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, farm.TimingLogger))
                            {
                                // The adapter is given the farm's timing logger along with the
                                // command; Fill runs the query and loads every grouped row into
                                // the table.
                                da.Fill(plantings);
                                // Reorders the rows by field name in natural numeric order, so a
                                // field named 2 sorts before one named 10; the final order comes
                                // from here, not from the SQL ORDER BY. The null and row-count
                                // checks below cover a missing or empty result.
                                var plantings_o = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(plantings, "fieldname");
                                if ((plantings_o != null) && (plantings_o.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in plantings_o.Rows)
                                    {
                                        // The unboxing cast requires the provider to hand back
                                        // cropplantingid as a Guid; any other stored type would
                                        // throw InvalidCastException here.
                                        Guid currentplantingid = (Guid)(dr["cropplantingid"]);
                                        // SQLite returns count() as a 64-bit integer, which is why
                                        // the cast is to long.
                                        OpenWorkOrderCount = (long)dr["openworkordercount"];
                                        // GROUP BY includes cropplantingid, so each id appears
                                        // once and Add, which throws on a duplicate key, does not
                                        // fail here.
                                        OpenWorkOrders.Add(currentplantingid,OpenWorkOrderCount );
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // Runs after the connection is closed but still inside the lock, building one
                // result per planting found, including plantings whose count is 0.
                foreach(var kvp in OpenWorkOrders)
                {
                   // Everything other than the id and the open-order count is read from this
                   // object rather than from the query columns.
                   CropPlanting cropplnting = new CropPlanting(farm.DBInfo, kvp.Key); 
                   CropPlantingSeedingStatusStruct o = new CropPlantingSeedingStatusStruct();

                o.CropPlantingID = kvp.Key;
                o.FieldID= cropplnting.FieldID;
                o.FieldName = cropplnting.Field.FieldName;
                o.SeedingPercentComplete = cropplnting.SeedingPercentComplete;
                // Default text for a planting with no seeding progress; zero and negative
                // percentages keep it.
                o.Status = "UnSeeded";
                // Any positive percentage replaces the default, e.g. 45 gives "45% Complete".
                if(o.SeedingPercentComplete > 0)
                {
                    o.Status = o.SeedingPercentComplete.ToString() + "% Complete";
                }
                // Checked after the positive case so that exactly 100 ends as "Seeded" instead of
                // "100% Complete"; a value above 100, such as 120, stays as "120% Complete".
                if(o.SeedingPercentComplete == 100)
                {
                    o.Status = "Seeded";
                }
                 o.CropYear = cropplnting.CropYear;
                 
                o.CropsAndVarietiesPlantedString = cropplnting.CropsAndVarietiesPlantedString();
                o.NumberOfOpenWorkOrders = kvp.Value;
                // Singular wording for one order, "1 open job"; the else branch gives "3 open
                // jobs" for 3.
                if (o.NumberOfOpenWorkOrders == 1)
                {
                    o.WorkOrderStatus = o.NumberOfOpenWorkOrders.ToString() + " open job";

                }
                else
                {
                    // With zero open orders neither branch runs, so WorkOrderStatus keeps the
                    // struct's default value.
                    if(o.NumberOfOpenWorkOrders > 1)
                    {
                        o.WorkOrderStatus = o.NumberOfOpenWorkOrders.ToString() + " open jobs";
                    }
                }
                Output.Add(o);
                }
            }


            return Output;
        }

        #endregion
        #region Crop Planting Field Work Status
        /// <summary>
        /// Returns a list of the crop plantings for the supplied crop year. 
        /// </summary>
        /// <param name="CropYear">The crop year to get the crop plantings.</param>
        public static List<CropPlantingFieldWorkStatusStruct> GetCropPlantingsForCropYearWithFieldWorkStatus(this Farm_Desktop farm, int CropYear)
        {
            List<CropPlantingFieldWorkStatusStruct> Output = new List< CropPlantingFieldWorkStatusStruct>();
            Dictionary<Guid, long> OpenWorkOrders = new Dictionary<Guid, long>();
            long OpenWorkOrderCount = 0;


            // Same shape as the seeding query, but only open orders flagged isfieldworkworkorder
            // are counted; plantings without such orders still appear with a count of 0.
            string SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, " +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname, count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed == 0)AND(fieldworkorders.completedwithchanges==0)" +
                "AND(fieldworkorders.isfieldworkworkorder==1) " +
                "WHERE ( ((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1)) " +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname " +
                "ORDER BY fieldname";



            // Held across the query and the per-planting loads, as in the seeding method.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = new SQLiteCommand(SQLComm, conn))
                    {
                        comm.Parameters.AddWithValue("@farmid", farm.FarmID);
                        comm.Parameters.AddWithValue("@cropyear",CropYear );

                        using (DataTable plantings = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, farm.TimingLogger))
                            {
                                da.Fill(plantings);
                                // The final order comes from this natural sort by field name, not
                                // from the SQL ORDER BY.
                                var plantings_o = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(plantings, "fieldname");
                                if ((plantings_o != null) && (plantings_o.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in plantings_o.Rows)
                                    {
                                        Guid currentplantingid = (Guid)(dr["cropplantingid"]);
                                        OpenWorkOrderCount = (long)dr["openworkordercount"];
                                        // No duplicate keys can reach Add because the query groups
                                        // by planting id.
                                        OpenWorkOrders.Add(currentplantingid,OpenWorkOrderCount );
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                foreach(var kvp in OpenWorkOrders)
                {
                   // Built from farm.DBInfo rather than the connection above, which is already
                   // closed at this point.
                   CropPlanting cropplnting = new CropPlanting(farm.DBInfo, kvp.Key); 
                   CropPlantingFieldWorkStatusStruct o = new CropPlantingFieldWorkStatusStruct();

                o.CropPlantingID = kvp.Key;
                o.FieldID= cropplnting.FieldID;
                o.FieldName = cropplnting.Field.FieldName;
                o.CropYear = cropplnting.CropYear;
                 
                o.CropsAndVarietiesPlantedString = cropplnting.CropsAndVarietiesPlantedString();
                // Field work has no percent-complete value, so Status carries only the open-job
                // text below.
                o.NumberOfOpenWorkOrders = kvp.Value;

                // 1 gives "1 open job", 2 or more gives e.g. "2 open jobs", and 0 leaves Status at
                // the struct's default.
                if(o.NumberOfOpenWorkOrders== 1)
                {
                    o.Status = o.NumberOfOpenWorkOrders.ToString() + " open job";

                }
                else
                {
                    if(o.NumberOfOpenWorkOrders > 1)
                    {
                    o.Status = o.NumberOfOpenWorkOrders.ToString() + " open jobs";
                    }
                }
                Output.Add(o);
                }
            }


            return Output;
        }

        #endregion
        #region Crop Planting Harvest Status
        /// <summary>
        /// Returns a list of the crop plantings for the supplied crop year. 
        /// </summary>
        /// <param name="CropYear">The crop year to get the crop plantings.</param>
        public static List<CropPlantingHarvestStatusStruct> GetCropPlantingsForCropYearWithHarvestStatus(this Farm_Desktop farm, int CropYear,bool OnlyUnHarvested)
        {
            List<CropPlantingHarvestStatusStruct> Output = new List< CropPlantingHarvestStatusStruct>();
            Dictionary<Guid, long> OpenWorkOrders = new Dictionary<Guid, long>();
            long OpenWorkOrderCount = 0;


            // Unfiltered harvest query: counts open harvest work orders per planting and lists
            // plantings whatever their harvest progress. It has no ORDER BY, so row order is set
            // only by the natural sort below.
            string SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, "+ 
            "cropplantings.cropyear, fields.fieldname, count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed= 0)AND(fieldworkorders.completedwithchanges=0) and (fieldworkorders.isharvestworkorder=1) " +
                "WHERE (((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1)) " +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname ";

            // When OnlyUnHarvested is set the query is replaced, not extended, by one that also
            // drops plantings whose stored harvestpercentcomplete is 100 or more; its other
            // conditions match the query above.
            if(OnlyUnHarvested)
		    {
			    // harvestpercentcomplete is tested in WHERE, so it removes whole plantings, while
			    // the harvest-order filters stay in the ON clause and only affect the count.
			    SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, " + 
            "cropplantings.cropyear, fields.fieldname, count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed= 0)AND(fieldworkorders.completedwithchanges=0) and (fieldworkorders.isharvestworkorder=1) " +
                "WHERE ( ((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0)) " +
                "and(cropplantings.harvestpercentcomplete < 100) and cropplantings.active=1 " + 
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname ";


		    }
            // The lock spans both the query and the CropPlanting loads.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = new SQLiteCommand(SQLComm, conn))
                    {
                        comm.Parameters.AddWithValue("@farmid", farm.FarmID);
                        comm.Parameters.AddWithValue("@cropyear",CropYear );

                        using (DataTable plantings = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, farm.TimingLogger))
                            {
                                da.Fill(plantings);
                                // Sorts naturally by field name; this is the only ordering these
                                // harvest rows get.
                                var plantings_o = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(plantings, "fieldname");
                                if ((plantings_o != null) && (plantings_o.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in plantings_o.Rows)
                                    {
                                        Guid currentplantingid = (Guid)(dr["cropplantingid"]);
                                        OpenWorkOrderCount = (long)dr["openworkordercount"];
                                        // Each id is unique here because of the GROUP BY on
                                        // cropplantingid.
                                        OpenWorkOrders.Add(currentplantingid,OpenWorkOrderCount );
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                foreach(var kvp in OpenWorkOrders)
                {
                   // Field name, crop year, harvest percentage and crop text for the result all
                   // come from this object.
                   CropPlanting cropplnting = new CropPlanting(farm.DBInfo, kvp.Key); 
                   CropPlantingHarvestStatusStruct o = new CropPlantingHarvestStatusStruct();

                o.CropPlantingID = kvp.Key;
                o.FieldID= cropplnting.FieldID;
                o.FieldName = cropplnting.Field.FieldName;
                o.HarvestPercentComplete = cropplnting.HarvestPercentComplete;
                // Default for no harvest progress; zero and negative percentages keep it.
                o.Status = "UnHarvested";
                if(o.HarvestPercentComplete > 0)
                {
                    o.Status = o.HarvestPercentComplete.ToString() + "% Complete";
                }
                // The order of these checks matters: a positive value first gives e.g. "60%
                // Complete", then exactly 100 overrides it with "Harvested"; values above 100 keep
                // the percentage text.
                if(o.HarvestPercentComplete == 100)
                {
                    o.Status = "Harvested";
                }
                 o.CropYear = cropplnting.CropYear;
                 
                o.CropsAndVarietiesPlantedString = cropplnting.CropsAndVarietiesPlantedString();
                o.NumberOfOpenWorkOrders = kvp.Value;
                // WorkOrderStatus gets "1 open job" or e.g. "2 open jobs"; with 0 open harvest
                // orders it is left at the struct default.
                if (o.NumberOfOpenWorkOrders == 1)
                {
                    o.WorkOrderStatus = o.NumberOfOpenWorkOrders.ToString() + " open job";

                }
                else
                {
                    if (o.NumberOfOpenWorkOrders > 1)
                    {
                        o.WorkOrderStatus = o.NumberOfOpenWorkOrders.ToString() + " open jobs";

                    }
                }
                Output.Add(o);
                }

                
            }


            return Output;
        }

        #endregion
        #region Crop Planting Spray Status
        /// <summary>
        /// Returns a list of the crop plantings for the supplied crop year. 
        /// </summary>
        /// <param name="CropYear">The crop year to get the crop plantings.</param>
        public static List<CropPlantingSprayingStatusStruct> GetCropPlantingsForCropYearWithSprayingStatus(this Farm_Desktop farm, int CropYear, bool OnlyUnSprayed)
        {
            List<CropPlantingSprayingStatusStruct> Output = new List< CropPlantingSprayingStatusStruct>();
            Dictionary<Guid, long> OpenWorkOrders = new Dictionary<Guid, long>();
            long OpenWorkOrderCount = 0;


            // Counts open spray work orders per planting; the ON-clause filters keep plantings
            // with no such orders at a count of 0, and there is no ORDER BY.
            string SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, "+ 
            "cropplantings.cropyear, fields.fieldname, count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed= 0)AND(fieldworkorders.completedwithchanges=0) and (fieldworkorders.issprayworkorder=1) " +
                "WHERE (((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and cropplantings.active=1) " +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname ";
            

            // Same lock as the other status methods, held through the loads below.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = new SQLiteCommand(SQLComm, conn))
                    {
                        comm.Parameters.AddWithValue("@farmid", farm.FarmID);
                        comm.Parameters.AddWithValue("@cropyear",CropYear );

                        using (DataTable plantings = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, farm.TimingLogger))
                            {
                                da.Fill(plantings);
                                // The natural field-name sort sets the output order.
                                var plantings_o = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(plantings, "fieldname");
                                if ((plantings_o != null) && (plantings_o.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in plantings_o.Rows)
                                    {
                                        Guid currentplantingid = (Guid)(dr["cropplantingid"]);
                                        OpenWorkOrderCount = (long)dr["openworkordercount"];
                                        // The GROUP BY on cropplantingid keeps Add from meeting a
                                        // duplicate key.
                                        OpenWorkOrders.Add(currentplantingid,OpenWorkOrderCount );
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // One CropPlanting load per planting, so this loop runs once for every planting in
                // the year while the lock is held.
                foreach(var kvp in OpenWorkOrders)
                {
                   CropPlanting cropplnting = new CropPlanting(farm.DBInfo, kvp.Key); 
                   CropPlantingSprayingStatusStruct o = new CropPlantingSprayingStatusStruct();

                o.CropPlantingID = kvp.Key;
                o.FieldID= cropplnting.FieldID;
                o.FieldName = cropplnting.Field.FieldName;
                o.CropYear = cropplnting.CropYear;
                 
                o.CropsAndVarietiesPlantedString = cropplnting.CropsAndVarietiesPlantedString();
                // Spraying has no percent field; Status holds only the open-job text.
                o.NumberOfOpenWorkOrders = kvp.Value;
                // 1 gives "1 open job", 4 gives "4 open jobs", and 0 leaves Status at the struct
                // default.
                if (o.NumberOfOpenWorkOrders == 1)
                {
                    o.Status = o.NumberOfOpenWorkOrders.ToString() + " open job";

                }
                else
                {
                    if (o.NumberOfOpenWorkOrders > 1)
                    {
                        o.Status = o.NumberOfOpenWorkOrders.ToString() + " open jobs";
                    }

                }
                Output.Add(o);
                }


            }


            return Output;
        }

        #endregion
        #region Crop Planting Fertilizing Status
        /// <summary>
        /// Returns a list of the crop plantings for the supplied crop year. 
        /// </summary>
        /// <param name="CropYear">The crop year to get the crop plantings.</param>
        public static List<CropPlantingFertilizingStatusStruct> GetCropPlantingsForCropYearWithFertilizingStatus(this Farm_Desktop farm, int CropYear)
        {
            List<CropPlantingFertilizingStatusStruct> Output = new List< CropPlantingFertilizingStatusStruct>();
            Dictionary<Guid, long> OpenWorkOrders = new Dictionary<Guid, long>();
            long OpenWorkOrderCount = 0;


            // Unlike the other queries, an open fertilizer order is counted only when it is
            // approved by the consultant or the farmer, so an open but unapproved order leaves the
            // count at 0. The OR is wrapped in its own parentheses so it binds only those two
            // flags. Without them, AND binding tighter than OR would split the ON clause in two,
            // letting approved fertilizer orders of other plantings match.
            string SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, "+ 
            "cropplantings.cropyear, fields.fieldname, count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed == 0)AND(fieldworkorders.completedwithchanges==0) AND ((fieldworkorders.approvedbyconsultant == 1)" +
                "OR(fieldworkorders.approvedbyfarmer==1)) " +
                "AND (fieldworkorders.isfertilizerworkorder=1) " +
                "WHERE ( ((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1)) " +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname ";



            // The lock is held for the query and the per-planting loads.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = new SQLiteCommand(SQLComm, conn))
                    {
                        comm.Parameters.AddWithValue("@farmid", farm.FarmID);
                        comm.Parameters.AddWithValue("@cropyear",CropYear );

                        using (DataTable plantings = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, farm.TimingLogger))
                            {
                                da.Fill(plantings);
                                // Rows come out in natural field-name order from here, since this
                                // SQL has no ORDER BY.
                                var plantings_o = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(plantings, "fieldname");
                                if ((plantings_o != null) && (plantings_o.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in plantings_o.Rows)
                                    {
                                        Guid currentplantingid = (Guid)(dr["cropplantingid"]);
                                        OpenWorkOrderCount = (long)dr["openworkordercount"];
                                        // Unique keys are guaranteed by grouping on
                                        // cropplantingid.
                                        OpenWorkOrders.Add(currentplantingid,OpenWorkOrderCount );
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // Builds one result per planting, including plantings with a count of 0.
                foreach(var kvp in OpenWorkOrders)
                {
                   CropPlanting cropplnting = new CropPlanting(farm.DBInfo, kvp.Key); 
                   CropPlantingFertilizingStatusStruct o = new CropPlantingFertilizingStatusStruct();

                o.CropPlantingID = kvp.Key;
                o.FieldID= cropplnting.FieldID;
                o.FieldName = cropplnting.Field.FieldName;
                o.CropYear = cropplnting.CropYear;
                 
                o.CropsAndVarietiesPlantedString = cropplnting.CropsAndVarietiesPlantedString();
                o.NumberOfOpenWorkOrders = kvp.Value;
                 // 1 gives "1 open job", 2 or more gives e.g. "2 open jobs", and 0 leaves Status
                 // at the struct default.
                 if (o.NumberOfOpenWorkOrders == 1)
                {
                    o.Status = o.NumberOfOpenWorkOrders.ToString() + " open job";

                }
                else
                {
                    if (o.NumberOfOpenWorkOrders > 1)
                    {
                        o.Status = o.NumberOfOpenWorkOrders.ToString() + " open jobs";
                    }

                }
                Output.Add(o);
                }


            }


            return Output;
        }

        #endregion
        #region Crop Planting Variable Rate Status
        /// <summary>
        /// Returns a list of the crop plantings for the supplied crop year. 
        /// </summary>
        /// <param name="CropYear">The crop year to get the crop plantings.</param>
        public static List<CropPlantingVariableRateStatusStruct> GetCropPlantingsForCropYearWithVariableRateStatus(this Farm_Desktop farm, int CropYear)
        {
            List<CropPlantingVariableRateStatusStruct> Output = new List<CropPlantingVariableRateStatusStruct>();
            Dictionary<Guid, long> OpenWorkOrders = new Dictionary<Guid, long>();
            long OpenWorkOrderCount = 0;


            // Counts open variable-rate work orders per planting with no approval condition;
            // plantings without any such order still appear with 0.
            string SQLComm = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, "+ 
            "cropplantings.cropyear, fields.fieldname, count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings " +
                "INNER JOIN fields " +
                "ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
                "AND (fieldworkorders.deleted=0) AND (fieldworkorders.cancelledbyconsultant=0)AND(fieldworkorders.cancelledbyfarmer=0) " +
                "AND (fieldworkorders.completed= 0)AND(fieldworkorders.completedwithchanges=0) and (fieldworkorders.isvariablerateworkorder=1) " +
                "WHERE ( ((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1)) " +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname ";
            

            // Same DatabaseLocker lock, covering both the query and the loads.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = new SQLiteCommand(SQLComm, conn))
                    {
                        comm.Parameters.AddWithValue("@farmid", farm.FarmID);
                        comm.Parameters.AddWithValue("@cropyear",CropYear );

                        using (DataTable plantings = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, farm.TimingLogger))
                            {
                                da.Fill(plantings);
                                // The natural numeric sort on field name gives the output order.
                                var plantings_o = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(plantings, "fieldname");
                                if ((plantings_o != null) && (plantings_o.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in plantings_o.Rows)
                                    {
                                        Guid currentplantingid = (Guid)(dr["cropplantingid"]);
                                        OpenWorkOrderCount = (long)dr["openworkordercount"];
                                        // No duplicate ids can occur because of the GROUP BY.
                                        OpenWorkOrders.Add(currentplantingid,OpenWorkOrderCount );
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // One result per planting id collected above.
                foreach(var kvp in OpenWorkOrders)
                {
                   // Field, year and crop text come from this loaded planting; the query supplies
                   // only the id and the count.
                   CropPlanting cropplnting = new CropPlanting(farm.DBInfo, kvp.Key); 
                   CropPlantingVariableRateStatusStruct o = new CropPlantingVariableRateStatusStruct();

                o.CropPlantingID = kvp.Key;
                o.FieldID= cropplnting.FieldID;
                o.FieldName = cropplnting.Field.FieldName;
                o.CropYear = cropplnting.CropYear;
                 
                o.CropsAndVarietiesPlantedString = cropplnting.CropsAndVarietiesPlantedString();
                o.NumberOfOpenWorkOrders = kvp.Value;
                // 1 gives "1 open job", 5 gives "5 open jobs", and 0 leaves Status at its default.
                if (o.NumberOfOpenWorkOrders == 1)
                {
                    o.Status = o.NumberOfOpenWorkOrders.ToString() + " open job";

                }
                else
                {
                    if (o.NumberOfOpenWorkOrders > 1)
                    {
                        o.Status = o.NumberOfOpenWorkOrders.ToString() + " open jobs";
                    }

                }
                Output.Add(o);
                }


            }


            // An empty list when no plantings match, never null.
            return Output;
        }

        #endregion

    }
}
