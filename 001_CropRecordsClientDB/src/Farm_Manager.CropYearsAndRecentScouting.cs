/*
 * Extension methods on Farm_Desktop that read crop plantings, spray reports and scouting records
 * from the farm's SQLite database. Each query runs under a lock on typeof(DatabaseLocker), opens a
 * fresh connection from farm.DBInfo.ConnectionString, binds the farm id and any dates as
 * parameters, fills a DataTable through SRSQLiteDataAdapter with farm.TimingLogger, and folds the
 * rows into a deduplicated list. Date bounds are bound as DateTime.Ticks, so the compared columns
 * must hold tick counts. MostRecentCropYear and MostRecentSprayReport call CropYearsPlanted and
 * SprayReports and take the first element of their newest-first results. The GetMostRecent…
 * methods keep one record per crop planting: the first one met in the order ToNaturalNumericOrder2
 * returns.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {

        /// <summary>
        /// Works in two passes: first it collects ids of fields with an active, undeleted planting
        /// in CropYear, then ids of fields with an active, undeleted planting in any year, skipping
        /// those from the first pass. It then builds a Field for each remaining id. Example: field
        /// A planted in 2022 and 2023 and field B planted only in 2022 give [B] for CropYear 2023.
        /// A field with no planting rows at all is never returned, because both queries start from
        /// cropplantings. An empty FarmID returns an empty list without opening the database.
        /// </summary>
        public static List<Field> FieldsNotPlantedThisYear(this Farm_Desktop farm, int CropYear)
        {
            // Ids are kept as the string form of the fieldid column. Both passes read that same
            // column, so the strings compare consistently.
            List<string> FieldIDsPlantedThisYear = new List<string>();
            //first get a list of field ids that were planted this year
            if (farm.FarmID != Guid.Empty)
            {
                // The inner join drops plantings whose field row is missing. fieldname is selected
                // only so the rows can be sorted.
                string query = "SELECT fields.fieldid, fields.fieldname " +
                    "FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                    "WHERE cropplantings.farmid=@farmid and cropplantings.deleted = 0 " +
                    "and cropplantings.cropyear=@cropyear and cropplantings.active=1";
                // Locking on the shared type object serializes this block with every other block
                // in the process that locks typeof(DatabaseLocker).
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                            cmd.Parameters.AddWithValue("@cropyear", CropYear);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    da.Fill(dt);
                                    // The helper's result is checked for null before use. Order
                                    // does not matter in this pass, because the list is used only
                                    // for membership tests.
                                    DataTable dt2 = dt.ToNaturalNumericOrder("fieldname");
                                    if (dt2 != null && dt2.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt2.Rows)
                                        {
                                            string FieldIDPlanted = "";
                                            FieldIDPlanted = dr["fieldid"].ToString();
                                            // A field with several plantings in the same year
                                            // yields several rows. The Contains check keeps one
                                            // entry per field.
                                            if (!FieldIDsPlantedThisYear.Contains(FieldIDPlanted))
                                            {
                                                FieldIDsPlantedThisYear.Add(FieldIDPlanted);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The using block would also dispose the connection. The explicit Close
                        // ends it before the lock is released.
                        conn.Close();
                    }
                }
            }

            //next get the fields with active plantings on this farm that are not in the FieldIDsPlantedThisYear
            List<string> FieldIDsNotPlantedThisYear = new List<string>();
            // Stays empty when FarmID is Guid.Empty, because the block below is skipped.
            List<Field> FieldsNotPlantedThisYear = new List<Field>();
            if (farm.FarmID != Guid.Empty)
            {
                // No cropyear filter here, so any active planting in any year qualifies. Unlike
                // the first query, this one also requires fields.deleted=0, so deleted fields are
                // excluded.
                string query = "SELECT fields.fieldid, fields.fieldname " +
                    "FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                    "WHERE cropplantings.farmid=@farmid and cropplantings.deleted=0 and fields.deleted=0 and cropplantings.active=1";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    da.Fill(dt);
                                    DataTable dt2 = dt.ToNaturalNumericOrder("fieldname");
                                    if (dt2 != null && dt2.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt2.Rows)
                                        {
                                            string FieldID = "";
                                            FieldID = dr["fieldid"].ToString();
                                            // The non-short-circuit & evaluates both Contains
                                            // calls but gives the same result as &&. An id is
                                            // added only if it is not already listed and was not
                                            // planted in CropYear. Entries are added in the sorted
                                            // fieldname order.
                                            if (!FieldIDsNotPlantedThisYear.Contains(FieldID) & !FieldIDsPlantedThisYear.Contains(FieldID))
                                            {
                                                FieldIDsNotPlantedThisYear.Add(FieldID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }

                // Field objects are built after the lock has been released. Each string id is
                // parsed back into a Guid.
                foreach (string FieldID in FieldIDsNotPlantedThisYear)
                {
                    Field f = new Field(farm.DBInfo, new Guid(FieldID));
                    FieldsNotPlantedThisYear.Add(f);
                }
            }
            return FieldsNotPlantedThisYear;
        }

        /// <summary>
        /// Returns the distinct crop years that have an active, undeleted planting on a field tied
        /// to this farm, newest first. Here the farm is matched through farmfieldsettings.farmid
        /// rather than cropplantings.farmid. Example: plantings in 2021, 2023 and 2023 give [2023,
        /// 2021]. No Guid.Empty check is made; such a farm id simply has to match rows.
        /// </summary>
        public static List<int> CropYearsPlanted(this Farm_Desktop farm)
        {
            List<int> CropYears = new List<int>();
            // HAVING fixes deleted, farmid and active to single values, so the GROUP BY yields one
            // row per crop year. The rows are then ordered from highest year to lowest.
            string query = "SELECT cropplantings.cropyear FROM cropplantings inner join fields on fields.fieldid=cropplantings.fieldid inner join farmfieldsettings on fields.fieldid = farmfieldsettings.fieldid GROUP BY cropplantings.cropyear, cropplantings.deleted, farmfieldsettings.farmid, cropplantings.active " +
            "HAVING (((farmfieldsettings.farmid)=@farmid) AND ((cropplantings.deleted)=0) AND cropplantings.active=1) ORDER BY cropplantings.cropyear DESC;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The value goes through its string form. A NULL cropyear
                                        // arrives as DBNull with an empty string, and int.Parse
                                        // throws FormatException.
                                        int cropYear = int.Parse(dr["cropyear"].ToString());
                                        // The query already yields one row per year. This check
                                        // also keeps the list distinct while preserving the
                                        // descending order.
                                        if (!CropYears.Contains(cropYear))
                                        {
                                            CropYears.Add(cropYear);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return CropYears;
        }

        /// <summary>
        /// Returns the largest planted crop year for the farm, or the current year from the local
        /// clock when there are none. Example: [2023, 2021] gives 2023, and an empty list gives
        /// DateTime.Now.Year.
        /// </summary>
        public static int MostRecentCropYear(this Farm_Desktop farm)
        {
            int year = DateTime.Now.Year;
            List<int> Years = CropYearsPlanted(farm);
            if (Years.Count() > 0)
            {
                // Index 0 is the newest year, because CropYearsPlanted orders by cropyear DESC.
                year = Years[0];
            }
            return year;
        }

        /// <summary>
        /// Collects ids of the farm's undeleted spray reports, newest sprayreportdate first. It
        /// then builds a SprayReport for each id, in the same order. An empty result gives an empty
        /// list.
        /// </summary>
        public static List<SprayReport> SprayReports(this Farm_Desktop farm)
        {
            List<SprayReport> ListSR = new List<SprayReport>();
            List<Guid> sprayreportids = new List<Guid>();
            string query = "SELECT * FROM sprayreports WHERE farmid=@farmid and deleted = 0 ORDER BY sprayreportdate DESC;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The value is cast straight to Guid, so the adapter must
                                        // give this column a Guid type. Any other stored type
                                        // throws InvalidCastException.
                                        Guid SRID = (Guid)dr["sprayreportid"];
                                        sprayreportids.Add(SRID);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                // Runs after the connection is closed but while the lock is still held, so each
                // SprayReport is constructed inside the locked section.
                foreach (Guid SRID in sprayreportids)
                {
                    ListSR.Add(new SprayReport(farm.DBInfo, SRID));
                }
            }

            return ListSR;
        }

        /// <summary>
        /// Returns the newest spray report, or null when the farm has none. SprayReports is called
        /// twice when reports exist, so the query runs and every report is constructed a second
        /// time before the first is taken.
        /// </summary>
        public static SprayReport MostRecentSprayReport(this Farm_Desktop farm)
        {
            SprayReport SpR = null;
            if (SprayReports(farm).Count() > 0)
            {
                SpR = SprayReports(farm)[0];
            }
            return SpR;
        }

        /// <summary>
        /// Returns the distinct ids of fields that have undeleted weed observations dated within
        /// the inclusive StartDate to EndDate range. The field must be undeleted and the
        /// observation's crop planting active, undeleted and on this farm. Field ids appear in the
        /// order of their first row, and rows are ordered by cropplantingid.
        /// </summary>
        public static List<Guid> GetFieldIDsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListFieldID = new List<Guid>();
            // HAVING on the grouped columns filters the same way a WHERE would. The GROUP BY also
            // collapses rows that share planting, field and observation date.
            string query = @"SELECT weedobservations.cropplantingid, weedobservations.fieldid, weedobservations.observationdate
                FROM (weedobservations INNER JOIN fields ON weedobservations.fieldid = fields.fieldid) INNER JOIN cropplantings ON weedobservations.cropplantingid = cropplantings.cropplantingid
                GROUP BY weedobservations.cropplantingid, weedobservations.fieldid, weedobservations.deleted, weedobservations.observationdate, fields.deleted, cropplantings.deleted, cropplantings.farmid
                HAVING (((weedobservations.deleted)=0) AND ((weedobservations.observationdate)>=@startdate) AND ((weedobservations.observationdate)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY weedobservations.cropplantingid;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        // Both bounds are inclusive tick comparisons. Example: an EndDate of June
                        // 30 at 00:00 excludes an observation at 10:00 that day, because its tick
                        // count is larger.
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // A field scouted under several plantings or on several
                                        // dates appears in many rows but is listed once.
                                        Guid FieldID = new Guid(dr["fieldid"].ToString());
                                        if (!ListFieldID.Contains(FieldID))
                                        {
                                            ListFieldID.Add(FieldID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListFieldID;
        }

        /// <summary>
        /// Returns the ids of every qualifying weed observation in the inclusive date range, using
        /// the same farm, planting and field filters as above. The ids follow the order of the
        /// re-sorted table.
        /// </summary>
        public static List<Guid> GetWeedObservationsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListWeedObsID = new List<Guid>();
            List<Guid> ListFieldID = new List<Guid>();
            string query = @"SELECT fields.fieldname, weedobservations.weedobservationid, weedobservations.fieldid, weedobservations.observationdate
                FROM (weedobservations INNER JOIN Fields ON weedobservations.fieldid = fields.fieldid) INNER JOIN cropplantings on weedobservations.cropplantingid = cropplantings.cropplantingid
                WHERE (((weedobservations.deleted)=0) AND ((weedobservations.observationdate)>=@startdate) AND ((weedobservations.observationdate)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, weedobservations.observationdate;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                // The helper's order by fieldname and then observationdate
                                // replaces the SQL ORDER BY. The third argument's meaning is set
                                // by the helper.
                                DataTable dt2 = dt.ToNaturalNumericOrder2("fieldname", "observationdate", true);
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        // Weed observation ids are parsed from their string form.
                                        // The Contains check keeps each id once.
                                        Guid WeedObsID = new Guid(dr["weedobservationid"].ToString());
                                        if (!ListWeedObsID.Contains(WeedObsID))
                                        {
                                            ListWeedObsID.Add(WeedObsID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListWeedObsID;
        }

        /// <summary>
        /// Same query as the method above, but it keeps only the first row met for each crop
        /// planting in the re-sorted table, so each planting contributes at most one observation
        /// id. Example: planting P with observation O1 on June 3 and O2 on June 20 returns O2 only
        /// if the helper places O2 first.
        /// </summary>
        public static List<Guid> GetMostRecentWeedObservationsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListWeedObsID = new List<Guid>();
            List<Guid> ListCropPlantingID = new List<Guid>(); //used to determine if the cropplantingid has already been found
            List<Guid> ListFieldID = new List<Guid>();
            string query = @"SELECT fields.fieldname, weedobservations.weedobservationid, weedobservations.fieldid, weedobservations.observationdate, weedobservations.cropplantingid 
                FROM (weedobservations INNER JOIN Fields ON weedobservations.fieldid = fields.fieldid) INNER JOIN cropplantings on weedobservations.cropplantingid = cropplantings.cropplantingid
                WHERE (((weedobservations.deleted)=0) AND ((weedobservations.observationdate)>=@startdate) AND ((weedobservations.observationdate)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, weedobservations.observationdate;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                // Which observation counts as the most recent for a planting
                                // depends entirely on this ordering, since only the first row per
                                // planting is kept.
                                DataTable dt2 = dt.ToNaturalNumericOrder2("fieldname", "observationdate", true);
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        Guid WeedObsID = new Guid(dr["weedobservationid"].ToString());
                                        // The planting id is cast directly, so the column must
                                        // come back typed as Guid. The observation id above is
                                        // instead parsed from text.
                                        Guid CropPlantingID = (Guid)dr["cropplantingid"];
                                        // Later rows for a planting already seen are skipped
                                        // entirely, even when their observation id is new.
                                        if (!ListCropPlantingID.Contains(CropPlantingID))
                                        {
                                            ListCropPlantingID.Add(CropPlantingID);
                                            if (!ListWeedObsID.Contains(WeedObsID))
                                            {
                                                ListWeedObsID.Add(WeedObsID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListWeedObsID;
        }

        /// <summary>
        /// Same one-per-planting selection as the weed version, applied to plant stand
        /// observations. Their dates are read from the observationdateticks column and compared
        /// against the tick bounds inclusively.
        /// </summary>
        public static List<Guid> GetMostRecentPlantStandObservationsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListPlantStandObsID = new List<Guid>();
            List<Guid> ListCropPlantingID = new List<Guid>(); //used to determine if the cropplantingid has already been found
            List<Guid> ListFieldID = new List<Guid>();
            string query = @"SELECT fields.fieldname, plantstandobservations.plantstandobservationid, plantstandobservations.fieldid, plantstandobservations.observationdateticks, plantstandobservations.cropplantingid 
                FROM (plantstandobservations INNER JOIN Fields ON plantstandobservations.fieldid = fields.fieldid) INNER JOIN cropplantings on plantstandobservations.cropplantingid = cropplantings.cropplantingid
                WHERE (((plantstandobservations.deleted)=0) AND ((plantstandobservations.observationdateticks)>=@startdate) AND ((plantstandobservations.observationdateticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, plantstandobservations.observationdateticks;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                // The sort keys must match the selected column names: fieldname
                                // and observationdateticks.
                                DataTable dt2 = dt.ToNaturalNumericOrder2("fieldname", "observationdateticks", true);
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        Guid PlantStandObsID = new Guid(dr["plantstandobservationid"].ToString());
                                        Guid CropPlantingID = (Guid)dr["cropplantingid"];
                                        // The first row per crop planting in the sorted table
                                        // decides which plant stand observation is returned for
                                        // it.
                                        if (!ListCropPlantingID.Contains(CropPlantingID))
                                        {
                                            ListCropPlantingID.Add(CropPlantingID);
                                            if (!ListPlantStandObsID.Contains(PlantStandObsID))
                                            {
                                                ListPlantStandObsID.Add(PlantStandObsID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListPlantStandObsID;
        }

        /// <summary>
        /// Same one-per-planting selection, applied to VR zone observations. Their dates are
        /// filtered and sorted on observationdateticks.
        /// </summary>
        public static List<Guid> GetMostRecentVRZoneObservationsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListVRZoneObsID = new List<Guid>();
            List<Guid> ListCropPlantingID = new List<Guid>(); //used to determine if the cropplantingid has already been found
            List<Guid> ListFieldID = new List<Guid>();
            string query = @"SELECT fields.fieldname, vrzoneobservations.vrzoneobservationid, vrzoneobservations.fieldid, vrzoneobservations.observationdateticks, vrzoneobservations.cropplantingid 
                FROM (vrzoneobservations INNER JOIN Fields ON vrzoneobservations.fieldid = fields.fieldid) INNER JOIN cropplantings on vrzoneobservations.cropplantingid = cropplantings.cropplantingid
                WHERE (((vrzoneobservations.deleted)=0) AND ((vrzoneobservations.observationdateticks)>=@startdate) AND ((vrzoneobservations.observationdateticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, vrzoneobservations.observationdateticks;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                // Sorted by field name and observation ticks. The first VR zone
                                // row per planting is kept.
                                DataTable dt2 = dt.ToNaturalNumericOrder2("fieldname", "observationdateticks", true);
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        Guid VRZoneObsID = new Guid(dr["vrzoneobservationid"].ToString());
                                        Guid CropPlantingID = (Guid)dr["cropplantingid"];
                                        // Only the first row for each crop planting adds its VR
                                        // zone observation id.
                                        if (!ListCropPlantingID.Contains(CropPlantingID))
                                        {
                                            ListCropPlantingID.Add(CropPlantingID);
                                            if (!ListVRZoneObsID.Contains(VRZoneObsID))
                                            {
                                                ListVRZoneObsID.Add(VRZoneObsID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListVRZoneObsID;
        }

        /// <summary>
        /// Same one-per-planting selection, applied to swat maps. The range and sort use
        /// datecreatedticks, so maps are chosen by creation time rather than by an observation
        /// date.
        /// </summary>
        public static List<Guid> GetMostRecentSwatMapScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListSwatMapID = new List<Guid>();
            List<Guid> ListCropPlantingID = new List<Guid>(); //used to determine if the cropplantingid has already been found
            List<Guid> ListFieldID = new List<Guid>();
            string query = @"SELECT fields.fieldname, swatmaps.swatmapid, swatmaps.fieldid, swatmaps.datecreatedticks, swatmaps.cropplantingid 
                FROM (swatmaps INNER JOIN Fields ON swatmaps.fieldid = fields.fieldid) INNER JOIN cropplantings on swatmaps.cropplantingid = cropplantings.cropplantingid
                WHERE (((swatmaps.deleted)=0) AND ((swatmaps.datecreatedticks)>=@startdate) AND ((swatmaps.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, swatmaps.datecreatedticks;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                // The sort keys are fieldname and datecreatedticks. Only the first
                                // swat map for each planting in this order is returned.
                                DataTable dt2 = dt.ToNaturalNumericOrder2("fieldname", "datecreatedticks", true);
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        Guid SwatMapID = new Guid(dr["swatmapid"].ToString());
                                        Guid CropPlantingID = (Guid)dr["cropplantingid"];
                                        // A planting already seen contributes no further swat map
                                        // ids.
                                        if (!ListCropPlantingID.Contains(CropPlantingID))
                                        {
                                            ListCropPlantingID.Add(CropPlantingID);
                                            if (!ListSwatMapID.Contains(SwatMapID))
                                            {
                                                ListSwatMapID.Add(SwatMapID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListSwatMapID;
        }

        /// <summary>
        /// Same one-per-planting selection, applied to bay maps. They are filtered and sorted by
        /// datecreatedticks within the inclusive tick range.
        /// </summary>
        public static List<Guid> GetMostRecentBayMapScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
        {
            List<Guid> ListBayMapID = new List<Guid>();
            List<Guid> ListCropPlantingID = new List<Guid>(); //used to determine if the cropplantingid has already been found
            List<Guid> ListFieldID = new List<Guid>();
            string query = @"SELECT fields.fieldname, baymaps.baymapid, baymaps.fieldid, baymaps.datecreatedticks, baymaps.cropplantingid 
                FROM (baymaps INNER JOIN Fields ON baymaps.fieldid = fields.fieldid) INNER JOIN cropplantings on baymaps.cropplantingid = cropplantings.cropplantingid
                WHERE (((baymaps.deleted)=0) AND ((baymaps.datecreatedticks)>=@startdate) AND ((baymaps.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, baymaps.datecreatedticks;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
                        cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
                        cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                // The sort keys are fieldname and datecreatedticks. Only the first
                                // bay map for each planting in this order is returned.
                                DataTable dt2 = dt.ToNaturalNumericOrder2("fieldname", "datecreatedticks", true);
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                    {
                                        Guid BayMapID = new Guid(dr["baymapid"].ToString());
                                        Guid CropPlantingID = (Guid)dr["cropplantingid"];
                                        // A planting already seen contributes no further bay map
                                        // ids.
                                        if (!ListCropPlantingID.Contains(CropPlantingID))
                                        {
                                            ListCropPlantingID.Add(CropPlantingID);
                                            if (!ListBayMapID.Contains(BayMapID))
                                            {
                                                ListBayMapID.Add(BayMapID);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            return ListBayMapID;
        }
    }
}
