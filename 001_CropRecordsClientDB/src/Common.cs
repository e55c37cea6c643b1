/*
 * Reads lookup and reference lists from the SQLite database that a DBInfo points to, and three
 * methods empty whole tables. Most list methods work in two phases. First, while holding a lock on
 * the DatabaseLocker type, they open a fresh connection, fill a DataTable from a fixed query that
 * skips rows flagged deleted (often obsolete too), and collect the id column. Then, after the lock
 * is released, they build one domain object from dbinfo and each id, in query order. Name-list
 * methods collect a text column instead of ids, and a few methods build on others, such as
 * CropHealthNames on CropHealths. No state is kept between calls, and every database access opens
 * and closes its own connection.
 */
namespace CropRecordsClientDB
{
    using System.Data;
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard;
    using CropRecordsClientDB_Standard.Database;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

    /// <summary>
    /// Holds only static methods and no fields, so callers need no instance. Each method takes a
    /// DBInfo whose ConnectionString selects the database to read or change.
    /// </summary>
    public static class Common
    {
        #region Methods
        /// <summary>
        /// Returns one AdjacentCropType per non-deleted row, in name order. Ids are gathered under
        /// the lock and the objects are built afterwards, so each constructor call, which receives
        /// dbinfo and the id, runs with the lock released. An empty table yields an empty list,
        /// never null.
        /// </summary>
        public static List<AdjacentCropType> AdjacentCropTypes(DBInfo dbinfo)
        {
            List<AdjacentCropType> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM adjacentcroptypes WHERE deleted = 0 ORDER BY adjacentcroptypename";
            // Locking on the Type object of DatabaseLocker serializes this query with every other
            // method here, and with any other code in the same process that locks that Type. It
            // gives no coordination across processes.
            lock (typeof(DatabaseLocker))
            {
                // A new connection is made for each call. The using block disposes it even when
                // Open or Fill throws; in that case the explicit Close further down is skipped.
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // The direct cast needs the adapter to hand back the column as a Guid.
                            // A text value or DBNull throws InvalidCastException, which ends the
                            // whole call with no partial list.
                            var rowguid = (Guid)dr["adjacentcroptypeid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            // Runs after the lock block ends, so objects come out in the same name order the query
            // produced.
            foreach (Guid tid in liGuids)
            {
                AdjacentCropType act = new(dbinfo, tid);
                ret.Add(act);
            }
            return ret;
        }
        /// <summary>
        /// Uses the same query and order as AdjacentCropTypes but returns the name column as
        /// strings without building objects. The two results therefore list the same names in the
        /// same order when the table is unchanged between the calls.
        /// </summary>
        public static List<string> AdjacentCropTypeNames(DBInfo dbinfo)
        {
            List<string> sl = [];            
            string sCmd = "SELECT * FROM adjacentcroptypes WHERE deleted = 0 ORDER BY adjacentcroptypename";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // ToString on DBNull gives an empty string, so a NULL name shows up as
                            // "" in the list rather than being skipped.
                            var rowname = dr["adjacentcroptypename"].ToString();
                            sl.Add(rowname);
                        }
                    }
                    conn.Close();
                }
            }
            return sl;
        }
        /// <summary>
        /// Returns the unit name of every non-deleted rate unit. The query has no ORDER BY, so the
        /// final order comes only from the in-memory sort at the end.
        /// </summary>
        public static List<string> AllHerbicideRateUnits(DBInfo dbinfo)
        {
            List<string> ret = [];
            string sCmd = "SELECT herbiciderateunit FROM herbiciderateunits WHERE ((deleted = 0));";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = dr["herbiciderateunit"].ToString();
                            ret.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            // List.Sort with the default string comparer compares by the current culture. The
            // result can therefore differ from an ORDER BY on the same column, which SQLite
            // compares byte by byte by default.
            ret.Sort();
            return ret;
        }
        /// <summary>
        /// Uses the same filter and order as CropGroups and returns names only. The ORDER BY uses
        /// SQLite's default binary collation, so capitals sort before lower case; for example,
        /// "Wheat" comes before "barley".
        /// </summary>
        public static List<string> CropGroupNames(DBInfo dbinfo)
        {
            List<string> liNames = [];
            string sCmd = "SELECT * FROM cropgroups WHERE deleted = 0 ORDER BY cropgroupname";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var cGrpName = dr["cropgroupname"].ToString();
                            liNames.Add(cGrpName);
                        }
                    }
                    conn.Close();
                }
            }
            return liNames;
        }
        /// <summary>
        /// Builds a CropGroup for every non-deleted row in cropgroupname order, using the two-phase
        /// pattern: ids under the lock, objects after it.
        /// </summary>
        public static List<CropGroup> CropGroups(DBInfo dbinfo)
        {
            List<CropGroup> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM cropgroups WHERE deleted = 0 ORDER BY cropgroupname";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    // The property pattern also tests dt for null. An empty result simply leaves
                    // liGuids empty, and the method returns an empty list.
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["cropgroupid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                // Each CropGroup gets the same dbinfo, so objects read from the database this
                // method queried.
                CropGroup cgk = new(dbinfo, tid);
                ret.Add(cgk);
            }
            return ret;
        }
        /// <summary>
        /// Lists the distinct cropgroup values recorded for one crop name, sorted by group. The
        /// crop is matched with SQL = under SQLite's default collation, so the match is exact and
        /// case-sensitive. A crop with no non-deleted rows gives an empty list.
        /// </summary>
        public static List<string> GetCropGroupsForCrop(DBInfo dbinfo, string crop)
        {
            List<string> stl = [];
            const string sCmd = "select distinct(cropgroup) from crops where crop=@crop and deleted = 0 ORDER BY cropgroup";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    // Binding the name as a parameter keeps quotes or other characters in crop
                    // from altering the statement text.
                    cmd.Parameters.AddWithValue("@crop", crop);
                    using var dt = new DataTable();
                    using (var adapter = new SRSQLiteDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                        if (dt is { Rows.Count: > 0 })
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // A NULL cropgroup is added as an empty string through ToString on
                                // DBNull.
                                stl.Add(dr["cropgroup"].ToString());
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return stl;
        }
        /// <summary>
        /// Returns CropHealth objects for non-deleted rows in ascending sortorder. CropHealthNames
        /// builds on this list, so changing the filter or order here also changes that method's
        /// leading entries.
        /// </summary>
        public static List<CropHealth> CropHealths(DBInfo dbinfo)
        {
            List<CropHealth> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM crophealths WHERE (deleted = 0) ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["crophealthid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new CropHealth(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Starts with the current health names in sortorder. When IncludeHistorical is true, it
        /// then appends names recorded in observation details that are not already present, in
        /// alphabetical order. Example: current Good, Poor and historical Fair, Good give Good,
        /// Poor, Fair.
        /// </summary>
        public static List<string> CropHealthNames(DBInfo dbinfo, bool IncludeHistorical)
        {
            List<string> ret = [];
            // CropHealths takes and releases the lock itself, and the historical query below takes
            // it again separately. The tables can therefore change between the two reads.
            foreach (var ch in CropHealths(dbinfo))
            {
                // Builds a full CropHealth object per row only to read its CropHealthName.
                ret.Add(ch.CropHealthName);
            }

            if (IncludeHistorical)
            {
                // GROUP BY makes the query return each historical name once; duplicates against
                // the current names are removed in the loop below.
                const string sCmd = "SELECT crophealthname FROM crophealthobservationdetails WHERE deleted = 0 GROUP by crophealthname ORDER BY crophealthname ";
                lock (typeof(DatabaseLocker))
                {
                    using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                    {
                        conn.Open();
                        using var cmd = new SQLiteCommand(sCmd, conn);
                        using var dt = new DataTable();
                        using var adapter = new SRSQLiteDataAdapter(cmd);
                        adapter.Fill(dt);
                        if (dt is { Rows.Count: > 0 })
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                var rowstuff = dr["crophealthname"].ToString();
                                // List.Contains uses ordinal, case-sensitive equality, so "good"
                                // from history and "Good" from the current list both appear.
                                if (!ret.Contains(rowstuff))
                                {
                                    ret.Add(rowstuff);
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns crops for one country in crop-name order, filtered only on the obsolete flag. A
        /// Country of "" or "Canada" switches to a query that also takes rows whose country is
        /// blank. "Canada" returns Canadian rows plus blank-country rows, "" returns only
        /// blank-country rows, and any other value returns exact matches only.
        /// </summary>
        public static List<Crop> Crops(DBInfo dbinfo, string Country)
        {
            List<Crop> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT cropid, crop FROM crops WHERE country=@country and obsolete = 0 ORDER BY crop";
            // Equals here is object.Equals, which compares string values. A null Country fails
            // both tests and keeps the exact-match query.
            if (Equals(Country, "") || string.Equals(Country, "Canada"))
            {
                sCmd = "SELECT cropid, crop FROM crops WHERE ((country='') or (country=@country)) and obsolete = 0 ORDER BY crop";
            }

            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    // Bound for either query text, since both refer to @country.
                    cmd.Parameters.AddWithValue("@country", Country);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Cast straight to Guid, so the adapter must return cropid as a Guid
                            // value; anything else throws InvalidCastException.
                            var rowguid = (Guid)dr["cropid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new Crop(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns CropStage objects for non-deleted rows in ascending sortorder, building each one
        /// after the lock is released.
        /// </summary>
        public static List<CropStage> CropStages(DBInfo dbinfo)
        {
            List<CropStage> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM cropstages WHERE (deleted = 0) ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["cropstageid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new CropStage(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns each year that has at least one active, non-deleted planting, newest first. An
        /// empty table gives an empty list.
        /// </summary>
        public static List<int> CropYearsPlanted(DBInfo dbinfo)
        {
            List<int> yrs = [];
            // Rows are filtered on deleted and active before DISTINCT, so each qualifying year
            // appears once, however many farms or plantings it has.
            string sCmd = "SELECT DISTINCT cropplantings.cropyear FROM cropplantings WHERE cropplantings.deleted=0 and cropplantings.active=1 ORDER BY cropplantings.cropyear DESC;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // The value passes through its string form. A NULL cropyear becomes ""
                            // and int.Parse throws FormatException, and int.Parse reads the text
                            // using the current culture.
                            var rowyear = int.Parse(dr["cropyear"].ToString());
                            yrs.Add(rowyear);
                        }
                    }
                    conn.Close();
                }
            }
            return yrs;
        }
        /// <summary>
        /// Removes every row of cropgroups with no WHERE clause, rather than setting the deleted
        /// flag that the read methods filter on. The affected-row count from ExecuteNonQuery is
        /// discarded, so an empty table is not reported.
        /// </summary>
        public static void DeleteAllCropGroups(DBInfo dbinfo)
        {
            const string sCmd = "DELETE FROM cropgroups";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Empties crophealths entirely, so CropHealths returns an empty list and CropHealthNames
        /// has no current names until rows are added again. Names in crophealthobservationdetails
        /// are untouched and still appear when IncludeHistorical is true.
        /// </summary>
        public static void DeleteAllCropHealths(DBInfo dbinfo)
        {
            const string sCmd = "DELETE FROM crophealths";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Empties overallratings entirely. Afterwards OverallRatings returns an empty list and
        /// OverallRatingsArray returns null.
        /// </summary>
        public static void DeleteAllOverallRatings(DBInfo dbinfo)
        {
            const string sCmd = "DELETE FROM overallratings";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Returns EquipmentType objects for non-deleted rows, ordered by type name under SQLite's
        /// default binary collation.
        /// </summary>
        public static List<EquipmentType> EquipmentTypes(DBInfo dbinfo)
        {
            List<EquipmentType> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM equipmenttypes WHERE (deleted = 0) ORDER BY equipmenttypename";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["equipmenttypeid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                // Objects are built in query order after the lock is released, one per collected
                // id.
                ret.Add(new EquipmentType(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns EquipmentManufacturer objects for non-deleted rows, ordered by the manufacturer
        /// column.
        /// </summary>
        public static List<EquipmentManufacturer> EquipmentManufacturers(DBInfo dbinfo)
        {
            List<EquipmentManufacturer> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM equipmentmanufacturers WHERE (deleted = 0) ORDER BY manufacturer";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["equipmentmanufacturerid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new EquipmentManufacturer(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns fertilizers that are neither deleted nor obsolete, ordered by name with COLLATE
        /// NOCASE. As a result, "urea" and "Urea" sort together regardless of ASCII case.
        /// </summary>
        public static List<Fertilizer> Fertilizers(DBInfo dbinfo)
        {
            List<Fertilizer> ret = [];            
            string sCmd = "SELECT * FROM fertilizers WHERE deleted = 0 and obsolete = 0 ORDER BY fertilizer COLLATE NOCASE" ;
            List<Guid> liGuids = [];
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Parsing the string form accepts a column stored either as a Guid or
                            // as its text. DBNull becomes "", and the Guid constructor then throws
                            // FormatException.
                            Guid rowguid = new Guid(dr["fertilizerid"].ToString());
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in liGuids)
            {
                Fertilizer fer = new(dbinfo, g);
                ret.Add(fer);
            }
            return ret;
        }
        /// <summary>
        /// Loads and builds the full fertilizer list, then keeps only those whose Liquid equals the
        /// argument, keeping name order. Every fertilizer object is constructed even when most are
        /// discarded.
        /// </summary>
        public static List<Fertilizer> Fertilizers(DBInfo dbinfo, bool liquid)
        {
            return Fertilizers(dbinfo).Where(t => t.Liquid == liquid).ToList();
        }
        /// <summary>
        /// Selects only the id column, ordered by sortorder, then builds one FertilizerRateUnit per
        /// id once the lock is released.
        /// </summary>
        public static List<FertilizerRateUnit> FertilizerRateUnits(DBInfo dbinfo)
        {
            List<FertilizerRateUnit> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT fertilizerrateunitid FROM fertilizerrateunits WHERE (deleted = 0) ORDER BY sortorder;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["fertilizerrateunitid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                FertilizerRateUnit fru = new(dbinfo, tid);
                ret.Add(fru);
            }
            return ret;
        }
        /// <summary>
        /// Returns field work types that are neither deleted nor obsolete, in ascending sortorder.
        /// </summary>
        public static List<FieldWorkType> FieldWorkTypes(DBInfo dbinfo)
        {
            List<FieldWorkType> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM fieldworktypes WHERE deleted = 0 and obsolete = 0 ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Ids are parsed from text here instead of cast, so both Guid and
                            // string storage of the column are accepted.
                            Guid rowguid = new Guid(dr["fieldworktypeid"].ToString());
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in liGuids)
            {
                FieldWorkType fwt = new(dbinfo, g);
                ret.Add(fwt);
            }
            return ret;
        }
        /// <summary>
        /// Returns harvest operation types that are neither deleted nor obsolete, in ascending
        /// sortorder, each built from its id after the lock is released.
        /// </summary>
        public static List<HarvestOperationType> HarvestOperationTypes(DBInfo dbinfo)
        {
            List<HarvestOperationType> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM harvestoperationtypes WHERE deleted = 0 and obsolete = 0 ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            Guid rowguid = new Guid(dr["harvestoperationtypeid"].ToString());
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in liGuids)
            {
                HarvestOperationType fwt = new(dbinfo, g);
                ret.Add(fwt);
            }
            return ret;
        }
        /// <summary>
        /// Returns HerbicideGroup objects for non-deleted rows in ascending sortorder.
        /// HerbicideGroupsOrderedByGroupName returns the same rows in name order.
        /// </summary>
        public static List<HerbicideGroup> HerbicideGroups(DBInfo dbinfo)
        {
            List<HerbicideGroup> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM herbicidegroups WHERE (deleted = 0) ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["herbicidegroupid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                HerbicideGroup hg = new(dbinfo, tid);
                ret.Add(hg);
            }
            return ret;
        }
        /// <summary>
        /// Returns InsecticideGroup objects for non-deleted rows in ascending sortorder, following
        /// the same two-phase pattern as HerbicideGroups.
        /// </summary>
        public static List<InsecticideGroup> InsecticideGroups(DBInfo dbinfo)
        {
            List<InsecticideGroup> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM insecticidegroups WHERE (deleted = 0) ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["insecticidegroupid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                InsecticideGroup hg = new(dbinfo, tid);
                ret.Add(hg);
            }
            return ret;
        }
        /// <summary>
        /// Returns the same rows as HerbicideGroups, ordered case-insensitively by name instead of
        /// by sortorder. For example, groups named "b" and "A" come out as A, then b.
        /// </summary>
        public static List<HerbicideGroup> HerbicideGroupsOrderedByGroupName(DBInfo dbinfo)
        {
            List<HerbicideGroup> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM herbicidegroups WHERE (deleted = 0) ORDER BY herbicidegroupname COLLATE NOCASE";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["herbicidegroupid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                HerbicideGroup hg = new(dbinfo, tid);
                ret.Add(hg);
            }
            return ret;
        }
        /// <summary>
        /// Returns HerbicideRateUnit objects in sortorder. Their names match HerbicideRateUnitNames
        /// only as a set, because that method sorts its names alphabetically.
        /// </summary>
        public static List<HerbicideRateUnit> HerbicideRateUnits(DBInfo dbinfo)
        {
            List<HerbicideRateUnit> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT herbiciderateunitid FROM herbiciderateunits WHERE (deleted = 0) order by sortorder;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var dataRow = (Guid)dr["herbiciderateunitid"];
                            liGuids.Add(dataRow);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                HerbicideRateUnit hru = new(dbinfo, tid);
                ret.Add(hru);
            }
            return ret;
        }
        /// <summary>
        /// Queries in sortorder, but the Sort at the end replaces that order with a culture-aware
        /// alphabetical one, so the ORDER BY does not affect the result.
        /// </summary>
        public static List<string> HerbicideRateUnitNames(DBInfo dbinfo)
        {
            List<string> ret = [];
            string sCmd = "SELECT herbiciderateunit FROM herbiciderateunits WHERE (deleted = 0) order by sortorder;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowname = dr["herbiciderateunit"].ToString();
                            ret.Add(rowname);
                        }
                    }
                    conn.Close();
                }
            }
            // After this sort, the result has the same content and order as AllHerbicideRateUnits
            // for the same data, since both read non-deleted unit names.
            ret.Sort();
            return ret;
        }
        /// <summary>
        /// Returns herbicides that are neither deleted nor obsolete for one country, ordered
        /// case-insensitively by name. Each object is built from its id after the lock is released.
        /// </summary>
        public static List<Herbicide> Herbicides(DBInfo dbinfo, string Country)
        {
            List<Herbicide> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM herbicides WHERE (deleted=0) and (obsolete=0) and country=@country ORDER BY herbicide COLLATE NOCASE;";
            // A Country of "Canada" or "" swaps in the second query text. Any other value,
            // including null, keeps the exact-match query.
            if (Equals(Country, "Canada") || Equals(Country, ""))
            {
                sCmd = "SELECT * FROM herbicides WHERE (deleted=0) and (obsolete=0) and ((country=@country) || (country='')) ORDER BY herbicide COLLATE NOCASE;";
            }
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    cmd.Parameters.AddWithValue("@country", Country);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Parses the id from its string form, so the column may be stored as a
                            // Guid or as text; a NULL id throws FormatException.
                            var rowguid = new Guid(dr["herbicideid"].ToString());
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new Herbicide(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns the names of all non-deleted, non-obsolete herbicides, with no country filter.
        /// It can therefore list names that Herbicides leaves out for a given country.
        /// </summary>
        public static List<string> HerbicideNames(DBInfo dbinfo)
        {
            List<string> ret = [];            
            string sCmd = "SELECT herbicide FROM herbicides WHERE (deleted=0) and (obsolete=0) ORDER BY herbicide COLLATE NOCASE;";            
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);                   
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowname = dr["herbicide"].ToString();
                            ret.Add(rowname);
                        }
                    }
                    conn.Close();
                }
            }            
            return ret;
        }

        /// <summary>
        /// Returns OverallRating objects in ascending sortorder, the reverse of the order
        /// OverallRatingsArray uses.
        /// </summary>
        public static List<OverallRating> OverallRatings(DBInfo dbinfo)
        {
            List<OverallRating> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM overallratings WHERE (deleted = 0) ORDER BY sortorder;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["overallratingid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new OverallRating(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns rating names in descending sortorder. When no row qualifies it returns null
        /// rather than an empty array, so callers must check for null before indexing or
        /// enumerating.
        /// </summary>
        public static string[] OverallRatingsArray(DBInfo dbinfo)
        {
            string[] ret = null;
            string sCmd = "SELECT * FROM overallratings WHERE (deleted = 0) ORDER BY sortorder DESC;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        // The array is sized from the row count, and x walks it in row order. For
                        // three rows, the names land at indexes 0, 1 and 2, highest sortorder
                        // first.
                        ret = new string[dt.Rows.Count];
                        var x = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            ret[x] = dr["overallrating"].ToString();
                            x++;
                        }
                    }
                    conn.Close();
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns PartCategory objects for non-deleted rows, ordered by the category column under
        /// binary collation.
        /// </summary>
        public static List<PartCategory> PartCategories(DBInfo dbinfo)
        {
            List<PartCategory> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT * FROM partcategories WHERE (deleted = 0) ORDER BY category";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["partcategoryid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                PartCategory pc = new(dbinfo, tid);
                ret.Add(pc);
            }
            return ret;
        }
        /// <summary>
        /// Returns PlantGroup objects ordered case-insensitively by name. PlantGroupNames uses
        /// binary order instead, so the two can differ: "corn" and "Wheat" come out as corn, Wheat
        /// here but as Wheat, corn there.
        /// </summary>
        public static List<PlantGroup> PlantGroups(DBInfo dbinfo)
        {
            List<PlantGroup> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM plantgroups WHERE deleted = 0 ORDER BY plantgroupname COLLATE NOCASE";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["plantgroupid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new PlantGroup(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns non-deleted plant group names under SQLite's default binary ordering, so
        /// capitals sort before lower case, unlike PlantGroups.
        /// </summary>
        public static List<string> PlantGroupNames(DBInfo dbinfo)
        {
            List<string> liNames = [];
            string sCmd = "SELECT * FROM plantgroups WHERE deleted = 0 ORDER BY plantgroupname";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowname = dr["plantgroupname"].ToString();
                            liNames.Add(rowname);
                        }
                    }
                    conn.Close();
                }
            }
            return liNames;
        }
        /// <summary>
        /// Returns ProductType objects for non-deleted rows, ordered by producttypename.
        /// </summary>
        public static List<ProductType> ProductTypes(DBInfo dbinfo)
        {
            List<ProductType> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM producttypes WHERE deleted = 0 ORDER BY producttypename";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["producttypeid"];
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in guids)
            {
                ProductType pt = new(dbinfo, tid);
                ret.Add(pt);
            }
            return ret;
        }
        /// <summary>
        /// Selects only seed rate unit ids, ordered by sortorder, and builds one SeedRateUnit per
        /// id after the lock is released.
        /// </summary>
        public static List<SeedRateUnit> SeedRateUnits(DBInfo dbinfo)
        {
            List<SeedRateUnit> ret = [];
            List<Guid> liGuids = [];
            string sCmd = "SELECT seedrateunitid FROM seedrateunits WHERE (deleted = 0) ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["seedrateunitid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                SeedRateUnit sru = new(dbinfo, tid);
                ret.Add(sru);
            }
            return ret;
        }
        /// <summary>
        /// Selects ids of soil test areas that are neither deleted nor obsolete, ordered by
        /// SortOrder. SQLite matches table and column names case-insensitively, so the mixed-case
        /// spelling names the same columns as lower case would.
        /// </summary>
        public static List<SoilTestFieldArea> SoilTestFieldAreas(DBInfo dbinfo)
        {
            List<SoilTestFieldArea> ret = [];
            List<Guid> liGuids = [];
            var sCmd = "SELECT SoilTestFieldAreaID FROM SoilTestFieldAreas WHERE deleted=0 and obsolete=0  ORDER BY SortOrder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["SoilTestFieldAreaID"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liGuids)
            {
                // Each area object receives dbinfo and its id. The list keeps SortOrder order
                // because ids were collected in query order.
                SoilTestFieldArea stfa = new(dbinfo, tid);
                ret.Add(stfa);
            }
            return ret;
        }
        /// <summary>
        /// Returns surfactants for non-deleted rows ordered case-insensitively by name. Unlike
        /// Fertilizers, the obsolete flag is not part of the filter.
        /// </summary>
        public static List<Surfactant> Surfactants(DBInfo dbinfo)
        {
            List<Surfactant> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM surfactants WHERE deleted = 0 ORDER BY surfactantname COLLATE NOCASE";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Parsing from text accepts either Guid or string storage of
                            // surfactantid.
                            Guid rowguid = new Guid(dr["surfactantid"].ToString());
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                Surfactant fer = new(dbinfo, g);
                ret.Add(fer);
            }
            return ret;
        }
        /// <summary>
        /// Selects ids of tissue test areas that are neither deleted nor obsolete, in SortOrder,
        /// then builds one TissueTestFieldArea per id.
        /// </summary>
        public static List<TissueTestFieldArea> TissueTestFieldAreas(DBInfo dbinfo)
        {
            List<TissueTestFieldArea> ret = [];
            List<Guid> liguids = [];
            string sCmd = "SELECT TissueTestFieldAreaID FROM TissueTestFieldAreas WHERE deleted = 0 and obsolete=0 ORDER BY SortOrder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            var rowguid = (Guid)dr["TissueTestFieldAreaID"];
                            liguids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid tid in liguids)
            {
                TissueTestFieldArea ttfa = new(dbinfo, tid);
                ret.Add(ttfa);
            }
            return ret;
        }
        /// <summary>
        /// Returns WeedDistribution objects for non-deleted rows in ascending sortorder, with ids
        /// parsed from text.
        /// </summary>
        public static List<WeedDistribution> WeedDistributions(DBInfo dbinfo)
        {
            List<WeedDistribution> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM weeddistributions WHERE deleted = 0 ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            Guid rowguid = new Guid(dr["weeddistributionid"].ToString());
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new WeedDistribution(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns WeedSeverity objects for non-deleted rows in ascending sortorder.
        /// WeedSeverityMaxDisplayOrder relies on this list.
        /// </summary>
        public static List<WeedSeverity> WeedSeverities(DBInfo dbinfo)
        {
            List<WeedSeverity> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM weedseverities WHERE deleted = 0 ORDER BY sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            Guid rowguid = new Guid(dr["weedseverityid"].ToString());
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new WeedSeverity(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Builds every weed severity and returns the largest SortOrder, starting from 0. An empty
        /// table, or one where all orders are zero or negative, gives 0. Example: orders 1, 3 and 2
        /// give 3.
        /// </summary>
        public static long WeedSeverityMaxDisplayOrder(DBInfo dbinfo)
        {
            long ret = 0;
            List<WeedSeverity> ws = WeedSeverities(dbinfo);
            foreach (WeedSeverity w in ws)
            {
                // Strictly greater, so ties keep the first maximum found; only the value is
                // returned, so ties make no difference.
                if (w.SortOrder > ret)
                {
                    ret = w.SortOrder;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns WeedType objects for non-deleted rows in ascending sortorder, with ids parsed
        /// from their string form.
        /// </summary>
        public static List<WeedType> WeedTypes(DBInfo dbinfo)
        {
            List<WeedType> ret = [];
            List<Guid> guids = [];
            string sCmd = "SELECT * FROM weedtypes WHERE (deleted = 0) ORDER BY sortorder ;";
            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            Guid rowguid = new Guid(dr["weedtypeid"].ToString());
                            guids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            foreach (Guid g in guids)
            {
                ret.Add(new WeedType(dbinfo, g));
            }
            return ret;
        }
        /// <summary>
        /// Returns drill templates ordered by manufacturer. When includeObsolete is false, only
        /// rows with obsolete=0 are returned. When it is true, obsolete rows are returned as well
        /// as current ones. Deleted rows are excluded in both cases.
        /// </summary>
        public static List<AirDrillTemplate> AirDrillTemplates(DBInfo dbinfo, bool includeObsolete)
        {
            List<AirDrillTemplate> ret = [];

            List<Guid> liGuids = [];
            // The empty text is always replaced by one of the two branches below before the
            // command is built.
            string sCmd = "";
            if (!includeObsolete)
            {
                sCmd = "SELECT * FROM airdrilltemplates WHERE (deleted = 0) and obsolete=0 ORDER BY manufacturer";
            }
            else
            {
                sCmd = "SELECT * FROM airdrilltemplates WHERE (deleted = 0) ORDER BY manufacturer";
            }


            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using var cmd = new SQLiteCommand(sCmd, conn);
                    using var dt = new DataTable();
                    using var adapter = new SRSQLiteDataAdapter(cmd);
                    adapter.Fill(dt);
                    if (dt is { Rows.Count: > 0 })
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Cast straight to Guid, so the adapter must return airdrilltemplateid
                            // as a Guid; a text or NULL value throws InvalidCastException.
                            var rowguid = (Guid)dr["airdrilltemplateid"];
                            liGuids.Add(rowguid);
                        }
                    }
                    conn.Close();
                }
            }
            // Templates are built after the lock is released and keep the manufacturer order from
            // the query.
            foreach (Guid tid in liGuids)
            {
                AirDrillTemplate adt = new(dbinfo, tid);
                ret.Add(adt);
            }
            return ret;
        }
        #endregion
    }
} // End Of Namespace
