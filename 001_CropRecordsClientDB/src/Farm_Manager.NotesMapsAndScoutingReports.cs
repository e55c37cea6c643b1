/*
 * Reads a farm's crop plantings, planting varieties, notes, maps and several kinds of report out
 * of the farm's SQLite database and returns them as lists of model objects, through extension
 * methods on Farm_Desktop and one on Guid. Most methods follow the same two-step path: a
 * parameterized query run through SRSQLiteDataAdapter fills a DataTable, the method collects IDs
 * (and sometimes counts) from its rows, and it then builds each model object from farm.DBInfo and
 * that ID. Many methods hold the lock on typeof(DatabaseLocker) around the read, which serializes
 * them with any other code locking that same Type object. The Map3D, swat-map and bay-map readers
 * take no lock and catch exceptions instead. Each query shown filters out rows with deleted set
 * and scopes rows to the farm, except Map3DListsForReport, which looks up a single map ID.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {

        /// <summary>
        /// Returns one entry for each active, undeleted crop planting of the given crop year whose
        /// field has an active, undeleted farmfieldsettings row for this farm. Each entry carries
        /// its count of open weed-observation work orders and a status text. The query does the
        /// counting, the dictionary carries ID-to-count pairs out of the read, and the second loop
        /// builds each entry from a CropPlanting constructed from the ID.
        /// </summary>
        public static List<CropPlantingScoutingStatusStruct> GetCropPlantingsForCropYearWithScoutingStatus(this Farm_Desktop farm, int CropYear)
        {
            List<CropPlantingScoutingStatusStruct> cropPlantingsForCropyearWithScoutingStatus = new List<CropPlantingScoutingStatusStruct>();
            // Maps planting ID to its count, boxed as a long. Dictionary.Add throws
            // ArgumentException if the same planting ID appears in two result rows.
            Dictionary<Guid, object> dictionaryOfScoutingStatuses = new Dictionary<Guid, object>();

            // The query below puts every work-order condition in the LEFT OUTER JOIN's ON clause,
            // not in WHERE. A planting with no qualifying order still yields a row with a NULL
            // fieldworkorderid, and count(fieldworkorderid) skips NULLs, so that row gets 0. An
            // order counts only if it is a weed-observation order that is not deleted, not
            // cancelled by either side, not completed and not completed with changes. Example: a
            // planting with three weed-observation orders, two of them completed, gets
            // openworkordercount 1.
            long openWorkOrderCount = 0;

            //Open work orders version
            string strSelect = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, " +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname, " +
				"count(fieldworkorderid) as openworkordercount " +
                "FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
				"LEFT OUTER JOIN fieldworkorders ON fieldworkorders.cropplantingid=cropplantings.cropplantingid " +
				"AND (fieldworkorders.deleted=0) " +
				"AND (fieldworkorders.cancelledbyconsultant=0)" +
				"AND(fieldworkorders.cancelledbyfarmer=0) " +
				"AND (fieldworkorders.completed= 0)" +
				"AND(fieldworkorders.completedwithchanges=0) " +
				"and (fieldworkorders.isweedobservationworkorder=1) " +
                "WHERE ( ((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) " +
                "and (cropplantings.active=1)) " +
                "GROUP BY cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid," +
                "cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname " ;

            // Locks on the Type object of DatabaseLocker, so this excludes any other code in the
            // process that locks the same object. The loop that builds CropPlanting objects also
            // runs inside this lock. Monitor locks are re-entrant, so the same thread can take
            // this lock again in a nested call.
            lock (typeof(DatabaseLocker))
            {
                // A new connection is made for each call from the farm's connection string. The
                // using block disposes it even if the query throws, while the explicit Close below
                // runs only when the read succeeds.
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        // @farmid is used only in the farmfieldsettings join. Plantings whose
                        // field has no active, undeleted settings row for this farm drop out of
                        // the inner join.
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                // Fill loads every result row into tblSR. The adapter is also
                                // handed farm.TimingLogger alongside the command.
                                adapter.Fill(tblSR);
                                // The rows are read from the table that ToNaturalNumericOrder
                                // returns for the fieldname column, not from tblSR itself. A null
                                // result is handled like an empty one and leaves the list empty.
                                DataTable orderedTable = tblSR.ToNaturalNumericOrder("fieldname");
                                if (orderedTable != null && orderedTable.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in orderedTable.Rows)
                                    {
                                        var id = (Guid)dr["cropplantingid"];
                                        // SQLite returns count() as a 64-bit integer, so the cell
                                        // unboxes as long. A cast to int here would throw
                                        // InvalidCastException.
                                        openWorkOrderCount = (long)dr["openworkordercount"];
                                        dictionaryOfScoutingStatuses.Add(id, openWorkOrderCount);
                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                foreach (KeyValuePair<Guid, object> kvp in dictionaryOfScoutingStatuses)
                {
                    // Runs after the connection is disposed but still under the lock. Field ID,
                    // field name, crop year and crop text all come from the constructed
                    // CropPlanting. The query's fieldname column is used only for ordering the
                    // rows.
                    CropPlanting cp = new CropPlanting(farm.DBInfo, kvp.Key);
                    CropPlantingScoutingStatusStruct cropPlantingsWithScoutingStatus = new CropPlantingScoutingStatusStruct();
                    cropPlantingsWithScoutingStatus.CropPlantingID = kvp.Key;
                    cropPlantingsWithScoutingStatus.FieldID = cp.FieldID;
                    cropPlantingsWithScoutingStatus.FieldName = cp.Field.FieldName;
                    cropPlantingsWithScoutingStatus.CropYear = cp.CropYear;
                    cropPlantingsWithScoutingStatus.CropsAndVarietiesPlantedString = cp.CropsAndVarietiesPlantedString();
                    // kvp.Value was stored as a boxed long, so this unboxing cast matches the
                    // stored type exactly.
                    cropPlantingsWithScoutingStatus.NumberOfOpenWorkOrders = (long)kvp.Value;

                    // Status is set only when there is at least one open order. A count of 1 gives
                    // "1 open job" and 4 gives "4 open jobs". A count of 0 leaves Status at
                    // whatever the new instance holds by default.
                    if(cropPlantingsWithScoutingStatus.NumberOfOpenWorkOrders == 1)
                    {
                        cropPlantingsWithScoutingStatus.Status = cropPlantingsWithScoutingStatus.NumberOfOpenWorkOrders.ToString() + " open job";
                    }
                    else if(cropPlantingsWithScoutingStatus.NumberOfOpenWorkOrders > 1)
                    {
                        cropPlantingsWithScoutingStatus.Status = cropPlantingsWithScoutingStatus.NumberOfOpenWorkOrders.ToString() + " open jobs";
                    }

                    cropPlantingsForCropyearWithScoutingStatus.Add(cropPlantingsWithScoutingStatus);
                }

            }
            // The result is an empty list, not null, when no planting matches.
            return cropPlantingsForCropyearWithScoutingStatus;

        }


        /// <summary>
        /// Returns the distinct crop varieties planted in the given crop year on this farm's active
        /// fields, in the order each variety is first met in the result rows. Repeats are possible
        /// because several planting-variety rows can point to the same CropVarietyID.
        /// </summary>
        public static List<CropVariety> GetCropPlantingsVarietiesByCropYear(this Farm_Desktop farm, int CropYear)
        {
            //return planting varieties for the farm 
           
  
            List<CropVariety> cropVarieties = new List<CropVariety>();
            // Tracks which variety IDs have already been added. Example: rows whose varieties are
            // A, A and B give the list [A, B], with the second A skipped.
            List<Guid> cropVarietyIDList = new List<Guid>();
            // The deleted filter on cropplantingvarieties sits in an INNER JOIN's ON clause, which
            // for an inner join has the same effect as putting it in WHERE. The query returns only
            // planting-variety IDs, and everything else is loaded through the constructed objects.
            string strSelect = "SELECT cropplantingvarieties.cropplantingvarietyid " +
                "FROM cropplantingvarieties " +
                "INNER JOIN cropplantings on cropplantings.cropplantingid = cropplantingvarieties.cropplantingid " +
                "and cropplantingvarieties.deleted=0 " +
                "INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 "+
                "WHERE (((cropplantings.cropyear)=@cropyear) AND "+
                "(cropplantings.deleted=0) " +
                "and (fields.deleted=0) and " +
                "(cropplantings.active=1));";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = (Guid)dr["cropplantingvarietyid"];
                                        // A CropPlantingVariety is constructed for every row,
                                        // including rows whose variety was already seen. This
                                        // happens while the connection is open and the lock is
                                        // held, and only its CropVarietyID is used afterwards.
                                        CropPlantingVariety cpv = new CropPlantingVariety(farm.DBInfo,id);
                                        if(!cropVarietyIDList.Contains(cpv.CropVarietyID))
                                        {
                                            cropVarietyIDList.Add(cpv.CropVarietyID);
                                            cropVarieties.Add(new CropVariety(farm.DBInfo, cpv.CropVarietyID));
                                         }
                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }

            }
            return cropVarieties;



        }


        /// <summary>
        /// An extension on the map ID itself: returns a Map3D for each undeleted map3ds row with
        /// that ID, newest datecreatedticks first. It takes no DatabaseLocker lock. Any exception
        /// inside the try is caught and dropped, so the caller gets whatever was added before the
        /// failure, possibly an empty list.
        /// </summary>
        public static List<Map3D> Map3DListsForReport(this Guid map3dobsID, Farm_Desktop farm)
        {
            List<Map3D> map3dWatchItemsList = new List<Map3D>();
            {
                try
                {
                    string strSelect = "SELECT * FROM map3ds WHERE ((map3did=@map3did) and (deleted = 0)) order by datecreatedticks desc;";

                    using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        cnn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                        {
                            cmd.Parameters.AddWithValue("@map3did", map3dobsID);

                            using (DataTable tblSR = new DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    adapter.Fill(tblSR);

                                    if (tblSR != null && tblSR.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in tblSR.Rows)
                                        {
                                            // Parsing the cell's ToString accepts the value
                                            // whether the adapter typed the column as Guid or as
                                            // text. A value that is not GUID text throws
                                            // FormatException, which the catch below absorbs.
                                            Guid id = new Guid(dr["map3did"].ToString());

                                            map3dWatchItemsList.Add(new Map3D(farm.DBInfo, id));
                                        }
                                    }
                                }
                            }
                        }

                        cnn.Close();
                    }
                }
                catch (Exception)
                {

                }
            }
            return map3dWatchItemsList;
        }

        /// <summary>
        /// Farm notes are fetched by note type and farm ID through Note_Manager. No lock is taken
        /// here, and any filtering or ordering is whatever GetNotes applies.
        /// </summary>
        public static List<Note> FarmNotes(this Farm_Desktop farm)
        {
            return Note_Manager.GetNotes(farm.DBInfo, NoteType.FarmNote, farm.FarmID);
        }

        /// <summary>
        /// Returns this farm's undeleted maps, newest datecreated first. The IDs are read under the
        /// lock, and the FarmMap objects are constructed afterwards outside it, in the same order.
        /// </summary>
        public static List<FarmMap> FarmMaps(this Farm_Desktop farm)
        {
            List<FarmMap> farmMaps = new List<FarmMap>();
            List<Guid> ListOfFarmMapIDs = new List<Guid>();
            string strSelect = "SELECT farmmapid, datecreated FROM farmmaps WHERE (farmid = @farmid) AND (deleted = 0) ORDER BY datecreated DESC";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        // A direct cast, unlike the Guid(string) parsing used
                                        // elsewhere in this class. The adapter must deliver
                                        // farmmapid as a Guid, or this throws
                                        // InvalidCastException.
                                        var id = (Guid)dr["farmmapid"];
                                        ListOfFarmMapIDs.Add(id);
                                       
                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();

                    
                }

            }
            // Runs after the lock is released, so other code locking DatabaseLocker can run
            // between the ID read and these constructions. The list keeps the row order, so the
            // maps stay newest first.
            foreach(var farmmapid in ListOfFarmMapIDs )
            {
                var farmMap = new FarmMap(farm.DBInfo, farmmapid);
                farmMaps.Add(farmMap);
            }

            return farmMaps;

        }

        /// <summary>
        /// Returns this farm's undeleted general reports, newest reportdate first. It reads IDs
        /// under the lock and then constructs the reports outside it, as FarmMaps does.
        /// </summary>
        public static List<GeneralFarmReport> GeneralFarmReports(this Farm_Desktop farm)
        {
            List<GeneralFarmReport> generalFarmReports = new List<GeneralFarmReport>();

            List<Guid> ListOfGeneralFarmReportIDs = new List<Guid>();
            // reportdate and description are selected, but only generalfarmreportid is read from
            // each row. Each report is rebuilt from its ID below.
            string strSelect = "SELECT generalfarmreportid, reportdate, description FROM generalfarmreports WHERE ((farmid=@farmid) and (deleted=0)) ORDER BY reportdate DESC;";


            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        Guid id = new Guid(dr["generalfarmreportid"].ToString());
                                        ListOfGeneralFarmReportIDs.Add(id);

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();


                }

            }

            foreach (var farmreportid in ListOfGeneralFarmReportIDs)
            {
                var generalFarmReport = new GeneralFarmReport(farm.DBInfo, farmreportid);
                generalFarmReports.Add(generalFarmReport);
            }
            return generalFarmReports;
           
        }

        /// <summary>
        /// Returns every undeleted field scouting report of the farm, newest reportdate first,
        /// whatever field it covers; FieldScoutingReportsForField narrows this by field. Unlike
        /// FarmMaps, the report objects are constructed while the lock is still held.
        /// </summary>
        public static  List<FieldScoutingReport> FieldScoutingReports(this Farm_Desktop farm)
        {
            List<FieldScoutingReport> fieldScoutingReports = new List<FieldScoutingReport>();

            List<Guid> ListOfFieldScoutingReportIDs = new List<Guid>();
            // SELECT * fetches every column, but only fieldscoutingreportid is used.
            string strSelect = "SELECT * FROM fieldscoutingreports WHERE deleted=0 and farmid=@farmid ORDER BY reportdate DESC";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = new Guid(dr["fieldscoutingreportid"].ToString());
                                        ListOfFieldScoutingReportIDs.Add(id);

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                // Still inside the lock, so every report is constructed before other
                // DatabaseLocker users can proceed.
                foreach (var fsrGuid in ListOfFieldScoutingReportIDs)
                {
                    FieldScoutingReport fieldScoutingReport = new FieldScoutingReport(farm.DBInfo, fsrGuid);
                    fieldScoutingReports.Add(fieldScoutingReport);
                }
            }
            return fieldScoutingReports;

        } 

        /// <summary>
        /// Returns this farm's undeleted Map3D reports, newest reportdateticks first, without
        /// taking the DatabaseLocker lock. Only the query sits inside the try, so a failing query
        /// yields an empty or partial ID list. An exception from a Map3DReport constructor, though,
        /// reaches the caller.
        /// </summary>
        public static List<Map3DReport> GetMap3DReports(this Farm_Desktop farm1)
        {
            List<Map3DReport> map3dReports = new List<Map3DReport>();
            List<Guid> ListOfMap3DReportIDs = new List<Guid>();

            {
                try
                {
                    string strSelect = "SELECT * FROM map3dreports WHERE farmid=@farmid and deleted = 0 order by reportdateticks desc;";

                    using (SQLiteConnection cnn = new SQLiteConnection(farm1.DBInfo.ConnectionString))
                    {
                        cnn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm1.FarmID);

                            using (DataTable tblSR = new DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(cmd, farm1.TimingLogger))
                                {
                                    adapter.Fill(tblSR);

                                    if (tblSR != null && tblSR.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in tblSR.Rows)
                                        {
                                            Guid id = new Guid(dr["map3dreportid"].ToString());
                                            ListOfMap3DReportIDs.Add(id);

                                        }
                                    }
                                }
                            }
                        }

                        cnn.Close();
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();

                }

                // Outside the try, so IDs collected before a query failure are still turned into
                // reports, in row order.
                foreach (var map3dreportid in ListOfMap3DReportIDs)
                {
                    map3dReports.Add(new Map3DReport(farm1.DBInfo, map3dreportid));
                }
            }
            return map3dReports;
        }

        /// <summary>
        /// Returns the undeleted swat map reports for this farm, newest first. Errors are swallowed
        /// without taking the lock.
        /// </summary>
        public static List<SwatMapReport> GetAllSwatMapReports(this Farm_Desktop farm1)
        {
            // As in GetMap3DReports, only the query is inside the try. The SwatMapReport
            // constructions below run outside it, so an exception thrown there reaches the caller.
            List<SwatMapReport> swatmapreports = new List<SwatMapReport>();
            List<Guid> ListOfSwatMapReportIDs = new List<Guid>();

            {
                try
                {
                    string strSelect = "SELECT * FROM swatmapreports WHERE  deleted = 0 and farmid=@farmid ORDER BY reportdateticks DESC;";

                    using (SQLiteConnection cnn = new SQLiteConnection(farm1.DBInfo.ConnectionString))
                    {
                        cnn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm1.FarmID);

                            using (DataTable tblSR = new DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(cmd, farm1.TimingLogger))
                                {
                                    adapter.Fill(tblSR);

                                    if (tblSR != null && tblSR.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in tblSR.Rows)
                                        {
                                            Guid id = new Guid(dr["swatmapreportid"].ToString());
                                           
                                            ListOfSwatMapReportIDs.Add(id);

                                        }
                                    }
                                }
                            }
                        }

                        cnn.Close();
                    }
                }
                catch (Exception)
                {

                }

                foreach (var swatmapreportid in ListOfSwatMapReportIDs)
                {
                    swatmapreports.Add(new SwatMapReport(farm1.DBInfo, swatmapreportid));
                }
            }
            return swatmapreports;
        }

        /// <summary>
        /// Returns this farm's undeleted bay map reports, newest reportdateticks first, without the
        /// DatabaseLocker lock. Here the construction loop is also inside the try.
        /// </summary>
        public static List<BayMapReport> GetAllBayMapReports(this Farm_Desktop farm1)
        {
            List<BayMapReport> baymapreports = new List<BayMapReport>();
            List<Guid> ListOfBayMapReportIDs = new List<Guid>();

            {
                try
                {
                    string strSelect = "SELECT * FROM baymapreports WHERE  deleted = 0 and farmid=@farmid ORDER BY reportdateticks DESC;";

                    using (SQLiteConnection cnn = new SQLiteConnection(farm1.DBInfo.ConnectionString))
                    {
                        cnn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm1.FarmID);

                            using (DataTable tblSR = new DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(cmd, farm1.TimingLogger))
                                {
                                    adapter.Fill(tblSR);

                                    if (tblSR != null && tblSR.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in tblSR.Rows)
                                        {
                                            Guid id = new Guid(dr["baymapreportid"].ToString());

                                            ListOfBayMapReportIDs.Add(id);

                                        }
                                    }
                                }
                            }
                        }

                        cnn.Close();
                    }
                                      
                    // Inside the try, unlike the swat-map and Map3D readers. If the third
                    // BayMapReport constructor throws, the first two reports are returned and the
                    // rest are dropped.
                    foreach (var baymapreportid in ListOfBayMapReportIDs)
                    {
                        baymapreports.Add(new BayMapReport(farm1.DBInfo, baymapreportid));
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
              
            }
            return baymapreports;
        }


        /// <summary>
        /// Returns this farm's undeleted plant stand reports, newest reportdateticks first. Both
        /// the ID read and the construction of each report happen under the lock, the latter after
        /// the connection is closed.
        /// </summary>
        public static List<PlantStandReport> PlantStandReports(this Farm_Desktop farm)
        {
            List<PlantStandReport> plantStandReports = new List<PlantStandReport>();

            List<Guid> ListOfPreplantReportIDs = new List<Guid>();
            string strSelect = "SELECT * FROM plantstandreports WHERE deleted=0 and farmid=@farmid ORDER BY reportdateticks DESC";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = new Guid(dr["plantstandreportid"].ToString());
                                        ListOfPreplantReportIDs.Add(id);

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                foreach (var fsrGuid in ListOfPreplantReportIDs)
                {
                    PlantStandReport plantStandReport = new PlantStandReport(farm.DBInfo, fsrGuid);
                    plantStandReports.Add(plantStandReport);
                }
            }
            return plantStandReports;
        }


        /// <summary>
        /// Follows the same sequence as PlantStandReports over vrzonereports: the ID read and the
        /// VRZoneReport constructions both run under the lock, newest reportdateticks first.
        /// </summary>
        public static List<VRZoneReport> VRZoneReports(this Farm_Desktop farm)
        {
            List<VRZoneReport> vrZoneReports = new List<VRZoneReport>();

            List<Guid> ListOfVRZoneReportIDs = new List<Guid>();
            string strSelect = "SELECT * FROM vrzonereports WHERE deleted=0 and farmid=@farmid ORDER BY reportdateticks DESC";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = new Guid(dr["vrzonereportid"].ToString());
                                        ListOfVRZoneReportIDs.Add(id);

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                foreach (var fsrGuid in ListOfVRZoneReportIDs)
                {
                    VRZoneReport vrZoneReport = new VRZoneReport(farm.DBInfo, fsrGuid);
                    vrZoneReports.Add(vrZoneReport);
                }
            }
            return vrZoneReports;
        }

        /// <summary>
        /// Returns the farm's undeleted field scouting reports that either have an undeleted
        /// fieldscoutingreportfields row for FieldID or have no undeleted field rows at all, newest
        /// reportdate first. SQL computes both counts for each report, and the keep-or-skip test is
        /// applied in C# on each row.
        /// </summary>
        public static List<FieldScoutingReport> FieldScoutingReportsForField(this Farm_Desktop farm, Guid FieldID)
        {
            List<FieldScoutingReport> fieldScoutingReports = new List<FieldScoutingReport>();

            List<Guid> ListOfFieldScoutingReportIDs = new List<Guid>();

            // Joining the same child table twice multiplies rows. Example: a report with three
            // field rows, one of them for FieldID, gives 1 × 3 joined rows, so both counts come
            // out as 3. Only two facts are tested below: matchingfieldscount is non-zero exactly
            // when a matching row exists, and allfieldscount is zero exactly when there are no
            // field rows. The multiplication does not change either fact.
            string strSelect = "SELECT fieldscoutingreports.fieldscoutingreportid, fieldscoutingreports.reportdate, " +
                                "count(matchingfields.fieldscoutingreportfieldid) as matchingfieldscount, " +
                                "count(allfields.fieldscoutingreportfieldid) as allfieldscount " +
                                "FROM fieldscoutingreports LEFT OUTER JOIN fieldscoutingreportfields as matchingfields " +
                                "ON matchingfields.fieldscoutingreportid = fieldscoutingreports.fieldscoutingreportid and matchingfields.deleted=0 and matchingfields.fieldid=@fieldid " +
                                "LEFT OUTER JOIN fieldscoutingreportfields as allfields " +
                                "on allfields.fieldscoutingreportid = fieldscoutingreports.fieldscoutingreportid and allfields.deleted=0 " +
                                "WHERE fieldscoutingreports.deleted=0 and fieldscoutingreports.farmid=@farmid " +
                                "GROUP BY fieldscoutingreports.fieldscoutingreportid, fieldscoutingreports.reportdate " +
                                "ORDER BY fieldscoutingreports.reportdate DESC";


            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        // @fieldid appears only in the matchingfields join. It changes the first
                        // count but not which reports SQL returns, since every undeleted report of
                        // the farm comes back.
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = new Guid(dr["fieldscoutingreportid"].ToString());
                                        // COUNT results unbox as Int64; casting them to int would
                                        // throw InvalidCastException.
                                        Int64 matchingFieldCount = (Int64)dr["matchingfieldscount"];
                                        Int64 allFieldCount = (Int64)dr["allfieldscount"];
                                        //Add the report if it contains fields that match the selected field, 
                                        //or else if it doesn't contain any fields at all (to handle legacy fields that all lumped under the root filed report)
                                        if (matchingFieldCount > 0 || allFieldCount == 0)
                                        {
                                            // Example: a report with two field rows, both for
                                            // other fields, has counts 0 and 2 and is skipped. A
                                            // report with no field rows has both counts at 0 and
                                            // is kept.
                                            ListOfFieldScoutingReportIDs.Add(id);
                                        }

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                // Construction stays inside the lock and follows the query's reportdate order.
                foreach (var fsrGuid in ListOfFieldScoutingReportIDs)
                {
                    FieldScoutingReport fieldScoutingReport = new FieldScoutingReport(farm.DBInfo, fsrGuid);
                    fieldScoutingReports.Add(fieldScoutingReport);
                }
            }
            return fieldScoutingReports;

        }

        /// <summary>
        /// Applies the same keep-or-skip rule as FieldScoutingReportsForField, but over
        /// plantstandreportobservations. A report is kept if any undeleted observation has FieldID,
        /// or if it has no undeleted observations.
        /// </summary>
        public static List<PlantStandReport> PlantStandReportsForField(this Farm_Desktop farm, Guid FieldID)
        {
            List<PlantStandReport> plantstandReports = new List<PlantStandReport>();

            List<Guid> ListOfPlantstandReportIDs = new List<Guid>();

            // Here both counts are over observation rows, not field rows. With both joins on the
            // same table, each count is multiplied by the other side's row count, and the zero
            // tests below are unaffected.
            string strSelect = "SELECT plantstandreports.plantstandreportid, plantstandreports.reportdateticks, " +
                                "count(matchingfields.plantstandreportobservationid) as matchingfieldscount, " +
                                "count(allfields.plantstandreportobservationid) as allfieldscount " +
                                "FROM plantstandreports LEFT OUTER JOIN plantstandreportobservations as matchingfields " +
                                "ON matchingfields.plantstandreportid = plantstandreports.plantstandreportid and matchingfields.deleted=0 and matchingfields.fieldid=@fieldid " +
                                "LEFT OUTER JOIN plantstandreportobservations as allfields " +
                                "on allfields.plantstandreportid = plantstandreports.plantstandreportid and allfields.deleted=0 " +
                                "WHERE plantstandreports.deleted=0 and plantstandreports.farmid=@farmid " +
                                "GROUP BY plantstandreports.plantstandreportid, plantstandreports.reportdateticks " +
                                "ORDER BY plantstandreports.reportdate DESC";


            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = new Guid(dr["plantstandreportid"].ToString());
                                        Int64 matchingFieldCount = (Int64)dr["matchingfieldscount"];
                                        Int64 allFieldCount = (Int64)dr["allfieldscount"];
                                        //Add the report if it contains fields that match the selected field, 
                                        //or else if it doesn't contain any fields at all (to handle legacy fields that all lumped under the root filed report)
                                        if (matchingFieldCount > 0 || allFieldCount == 0)
                                        {
                                            // Example: observations for fields X, X and Y, with
                                            // FieldID X, give 2 × 3 = 6 joined rows, so both
                                            // counts are 6 and the report is kept.
                                            ListOfPlantstandReportIDs.Add(id);
                                        }

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                foreach (var plantstandGuid in ListOfPlantstandReportIDs)
                {
                    PlantStandReport plantStandReport = new PlantStandReport(farm.DBInfo, plantstandGuid);
                    plantstandReports.Add(plantStandReport);
                }
            }
            return plantstandReports;

        }

        /// <summary>
        /// Applies the same keep-or-skip rule over vrzonereportobservations and returns
        /// VRZoneReport objects built under the lock.
        /// </summary>
        public static List<VRZoneReport> VRZoneReportsForField(this Farm_Desktop farm, Guid FieldID)
        {
            List<VRZoneReport> vrzoneReports = new List<VRZoneReport>();

            List<Guid> ListOfVRZoneReportIDs = new List<Guid>();

            string strSelect = "SELECT vrzonereports.vrzonereportid, vrzonereports.reportdateticks, " +
                                "count(matchingfields.vrzonereportobservationid) as matchingfieldscount, " +
                                "count(allfields.vrzonereportobservationid) as allfieldscount " +
                                "FROM vrzonereports LEFT OUTER JOIN vrzonereportobservations as matchingfields " +
                                "ON matchingfields.vrzonereportid = vrzonereports.vrzonereportid and matchingfields.deleted=0 and matchingfields.fieldid=@fieldid " +
                                "LEFT OUTER JOIN vrzonereportobservations as allfields " +
                                "on allfields.vrzonereportid = vrzonereports.vrzonereportid and allfields.deleted=0 " +
                                "WHERE vrzonereports.deleted=0 and vrzonereports.farmid=@farmid " +
                                "GROUP BY vrzonereports.vrzonereportid, vrzonereports.reportdateticks " +
                                "ORDER BY vrzonereports.reportdate DESC";


            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSelect, cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);

                        using (DataTable tblSR = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                adapter.Fill(tblSR);

                                if (tblSR != null && tblSR.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in tblSR.Rows)
                                    {
                                        var id = new Guid(dr["vrzonereportid"].ToString());
                                        Int64 matchingFieldCount = (Int64)dr["matchingfieldscount"];
                                        Int64 allFieldCount = (Int64)dr["allfieldscount"];
                                        //Add the report if it contains fields that match the selected field, 
                                        //or else if it doesn't contain any fields at all (to handle legacy fields that all lumped under the root filed report)
                                        if (matchingFieldCount > 0 || allFieldCount == 0)
                                        {
                                            // Example: a zone report whose only observations are
                                            // for other fields has matchingfieldscount 0 and a
                                            // non-zero allfieldscount, so it is left out. A report
                                            // with no observations is included.
                                            ListOfVRZoneReportIDs.Add(id);
                                        }

                                    }
                                }

                            }
                        }
                    }
                    cnn.Close();
                }
                foreach (var vrzoneGuid in ListOfVRZoneReportIDs)
                {
                    VRZoneReport vrZoneReport = new VRZoneReport(farm.DBInfo, vrzoneGuid);
                    vrzoneReports.Add(vrZoneReport);
                }
            }
            // The result is an empty list, not null, when no report passes the filter.
            return vrzoneReports;

        }
    }
}
