/*
 * Maps one row of the cropplantingzoneyields table to an object that can load itself, save as an
 * insert or an update, and soft-delete. Each database step opens its own SQLiteConnection inside a
 * lock on typeof(DatabaseLocker), so those steps run one at a time across instances in the
 * process. Saving first checks whether the ID exists, then calls UpdateSaved or InsertNew,
 * optionally recording a revision through the BaseRow methods first. The setters for the yield
 * statistics turn NaN into 0, and a failed load resets every field but keeps the requested ID.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Zone-level yield statistics for a crop planting, stored through BaseRow.
    /// </summary>
    public class CropPlantingZoneYield : BaseRow, ICropPlantingZoneYield
    {
        /// <summary>
        /// Returns the zone yield ID as this row's identity for BaseRow.
        /// </summary>
        public override Guid RowID()
        {
            return CropPlantingZoneYieldID;
        }
        /// <summary>
        /// Each get constructs a new CropPlanting for the current CropPlantingID, so repeated reads
        /// never share one instance. Assigning null is ignored and leaves the ID unchanged. The
        /// property is hidden from debugger windows, so inspecting this object does not build one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropRecordsClientDB.CropPlanting CropPlanting
        {
            get { return new CropRecordsClientDB.CropPlanting(DBInfo, this.CropPlantingID); }
            set { if (value != null) CropPlantingID = value.CropPlantingID; }
        }

        /// <summary>
        /// Same as CropPlanting but typed as the shared interface; both read and write only
        /// CropPlantingID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropRecordsPCL.Models.ICropPlanting ICropPlanting
        {
            get { return new CropRecordsClientDB.CropPlanting(DBInfo, this.CropPlantingID); }
            set { if (value != null) CropPlantingID = value.CropPlantingID; }
        }
        /// <summary>
        /// The NaN guard lives in the setters. LoadFromDataRow writes these backing fields directly
        /// and bypasses it.
        /// </summary>
        private double _YieldAverage = 0.00;
        public double YieldAverage
        {
            get
            {
                return _YieldAverage;
            }
            set
            {
                // NaN is stored as 0: a mean over no samples computed as 0/0 is saved as 0, not
                // NaN. Infinities pass through unchanged.
                _YieldAverage = double.IsNaN(value) ? 0 : value;
            }

        }
        private double _YieldStdDev = 0.00;
        public double YieldStdDev
        {
            get
            {
                return _YieldStdDev;
            }
            set
            {
                _YieldStdDev = double.IsNaN(value) ? 0 : value;
            }
        }

        private double _YieldMin = 0.00;
        public double YieldMin
        {
            get
            {
                return _YieldMin;
            }
            set
            {
                _YieldMin = double.IsNaN(value) ? 0 : value;
            }
        }

        private double _YieldMax = 0.00;
        public double YieldMax
        {
            get
            {
                return _YieldMax;
            }
            set
            {
                _YieldMax = double.IsNaN(value) ? 0 : value;
            }
        }

        /// <summary>
        /// These two properties have no NaN guard, unlike the statistics around them.
        /// </summary>
        public double PercentOfFieldAverage { get; set; } = 0;
        public double ZoneAcres { get; set; } = 0;

        private double _YieldGoal = 0.00;
        public double YieldGoal
        {
            get
            {
                return _YieldGoal;
            }
            set
            {
                _YieldGoal = double.IsNaN(value) ? 0 : value;
            }
        }

        public Guid CropPlantingZoneYieldID { get; set; } = Guid.Empty;

        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public string Zone { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC time in ticks when the object is created. Clear resets it
        /// the same way, and LoadFromDataRow replaces it with the stored value.
        /// </summary>
        public long DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;

        public string YieldUnit { get; set; } = "";

        /// <summary>
        /// Creates an unsaved row with an empty ID; SaveObject assigns a new Guid on the first
        /// save.
        /// </summary>
        public CropPlantingZoneYield(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row at once. If no row is found, the object is left cleared but keeps the
        /// requested ID, so a later Save inserts it under that ID.
        /// </summary>
        public CropPlantingZoneYield(DBInfo dbinfo, System.Guid CropPlantingZoneYieldID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(CropPlantingZoneYieldID);
        }
        /// <summary>
        /// Sets the table and object names that BaseRow works with.
        /// </summary>
        private void init()
        {
            TableName = "cropplantingzoneyields";
            ObjectName = "cropplantingzoneyield";
        }

        public bool Reload()
        {
            return Load(this.CropPlantingZoneYieldID);
        }


        /// <summary>
        /// The ID is set before querying so it is in place even when loading fails. An empty ID
        /// skips the query, clears the object and returns false.
        /// </summary>
        public bool Load(System.Guid CropPlantingZoneYieldIDToLoad)
        {
            this.CropPlantingZoneYieldID = CropPlantingZoneYieldIDToLoad;
            bool LoadResult = false;
            if (CropPlantingZoneYieldIDToLoad != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    var sql = "SELECT * FROM cropplantingzoneyields WHERE cropplantingzoneyieldid=@cropplantingzoneyieldid";
                    using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new SQLiteCommand(sql, cn))
                        {

                            cmd.Parameters.AddWithValue("@cropplantingzoneyieldid", CropPlantingZoneYieldIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable returntable = new DataTable();
                                da.Fill(returntable);
                                // Only the first row is used; the WHERE clause on the ID is meant
                                // to match one row at most.
                                if (returntable != null && returntable.Rows.Count > 0)
                                {
                                    DataRow Row0 = returntable.Rows[0];
                                    LoadResult = LoadFromDataRow(Row0);
                                }

                            }
                        }
                        cn.Close();
                    }
                }
            }

            // Clear also wipes the ID, so the ID is restored afterwards.
            if (LoadResult == false)
            {
                Clear();
                CropPlantingZoneYieldID = CropPlantingZoneYieldIDToLoad;
            }

            return LoadResult;
        }

        /// <summary>
        /// Fills every field from a row read with SELECT *, so the column names must match exactly.
        /// Only percentoffieldaverage, zoneacres and yieldgoal accept DBNull, which is read as 0.
        /// The other numeric and Guid columns are cast directly and must hold values of those
        /// types. Always returns true and marks the object as existing in the database.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {

            CropPlantingID = (Guid)dr1["cropplantingid"];
            CropPlantingZoneYieldID = (Guid)dr1["cropplantingzoneyieldid"];
            Zone = dr1["zone"].ToString();
            this._YieldAverage = (double)dr1["yieldaverage"];
            this._YieldStdDev = (double)dr1["yieldstddev"];
            this._YieldMin = (double)dr1["yieldmin"];
            this._YieldMax = (double)dr1["yieldmax"];
            PercentOfFieldAverage = dr1["percentoffieldaverage"] == DBNull.Value ? 0 : (double)dr1["percentoffieldaverage"];
            ZoneAcres = dr1["zoneacres"] == DBNull.Value ? 0 : (double)dr1["zoneacres"];
            this._YieldGoal = dr1["yieldgoal"] == DBNull.Value ? 0 : (double)dr1["yieldgoal"];

            DateCreatedTicks = (long)dr1["datecreatedticks"];
            YieldUnit = dr1["yieldunit"].ToString();
            // deleted is stored as an integer; any nonzero value reads as true.
            long DelAsLong = (long)dr1["deleted"];
            this.Deleted = DelAsLong == 0 ? false : true;
            ExistsInDatabase = true;

            return true;
        }
        /// <summary>
        /// Resets to the same defaults as a new object, including an empty ID and a fresh creation
        /// time, and marks the object as not in the database.
        /// </summary>
        private void Clear()
        {
            CropPlantingZoneYieldID = System.Guid.Empty;
            CropPlantingID = System.Guid.Empty;
            Zone = "";
            _YieldAverage = 0;
            _YieldStdDev = 0;
            _YieldMin = 0;
            _YieldMax = 0;
            PercentOfFieldAverage = 0;
            ZoneAcres = 0;
            YieldGoal = 0;
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            YieldUnit = "";
            this.Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// The revision argument is not used. This saves without creating a new revision, unlike
        /// Save(), which records one.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves and records a new revision through SaveObject; always returns true.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Assigns a new Guid if the ID is empty, then checks whether that ID exists to choose
        /// UPDATE or INSERT. The existence check and the write run under separate acquisitions of
        /// the lock. Returns true on every path that does not throw.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            if (this.CropPlantingZoneYieldID == System.Guid.Empty)
            {
                this.CropPlantingZoneYieldID = System.Guid.NewGuid();
            }
            bool Exists = false;
            lock (typeof(DatabaseLocker))
            {
                //Check if it Exists.
                var sqlselect = "Select cropplantingzoneyieldid From cropplantingzoneyields WHERE cropplantingzoneyieldid=@cropplantingzoneyieldid";
                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sqlselect, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@cropplantingzoneyieldid", this.CropPlantingZoneYieldID);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable returntable = new DataTable();
                            da.Fill(returntable);
                            if (returntable != null && returntable.Rows.Count > 0)
                            {
                                Exists = true;
                            }
                        }
                    }
                    cn.Close();
                }
            }

            if (Exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }


            return true;
        }

        /// <summary>
        /// When AddRevision is set, NewRevision runs before the write and outside the database
        /// lock. Every column except the ID is overwritten, datecreatedticks included.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string sqlupdate = "UPDATE cropplantingzoneyields SET cropplantingid=@cropplantingid,zone=@zone,yieldaverage=@yieldaverage,yieldstddev=@yieldstddev,yieldmin=@yieldmin,yieldmax=@yieldmax,percentoffieldaverage=@percentoffieldaverage,zoneacres=@zoneacres,yieldgoal=@yieldgoal,datecreatedticks=@datecreatedticks,yieldunit=@yieldunit,deleted=@deleted  WHERE cropplantingzoneyieldid=@cropplantingzoneyieldid;";
                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    cn.Open();

                    using (var cmd = new SQLiteCommand(sqlupdate, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@zone", Zone);
                        cmd.Parameters.AddWithValue("@yieldaverage", _YieldAverage);
                        cmd.Parameters.AddWithValue("@yieldstddev", _YieldStdDev);
                        cmd.Parameters.AddWithValue("@yieldmin", _YieldMin);
                        cmd.Parameters.AddWithValue("@yieldmax", _YieldMax);
                        cmd.Parameters.AddWithValue("@percentoffieldaverage", PercentOfFieldAverage);
                        cmd.Parameters.AddWithValue("@zoneacres", ZoneAcres);
                        cmd.Parameters.AddWithValue("@yieldgoal", _YieldGoal);
                        cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        cmd.Parameters.AddWithValue("@yieldunit", YieldUnit);
                        cmd.Parameters.AddWithValue("@cropplantingzoneyieldid", CropPlantingZoneYieldID);
                        // Deleted is written as 1 or 0, matching how LoadFromDataRow reads it.
                        long IsDeleted = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", IsDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Writes all thirteen columns in one insert; the ID must already have been set by
        /// SaveObject.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string sqlinsert =
                    "INSERT INTO cropplantingzoneyields (cropplantingzoneyieldid,deleted,cropplantingid,zone,yieldaverage,yieldstddev,yieldmin,yieldmax,percentoffieldaverage,zoneacres,yieldgoal,datecreatedticks,yieldunit) VALUES (@cropplantingzoneyieldid,@deleted,@cropplantingid,@zone,@yieldaverage,@yieldstddev,@yieldmin,@yieldmax,@percentoffieldaverage,@zoneacres,@yieldgoal,@datecreatedticks,@yieldunit);";
                
                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    cn.Open();

                    using (var cmd = new SQLiteCommand(sqlinsert, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropplantingzoneyieldid", CropPlantingZoneYieldID);

                        long IsDeleted = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", IsDeleted);

                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@zone", Zone);
                        cmd.Parameters.AddWithValue("@yieldaverage", _YieldAverage);
                        cmd.Parameters.AddWithValue("@yieldstddev", _YieldStdDev);
                        cmd.Parameters.AddWithValue("@yieldmin", _YieldMin);
                        cmd.Parameters.AddWithValue("@yieldmax", _YieldMax);
                        cmd.Parameters.AddWithValue("@percentoffieldaverage", PercentOfFieldAverage);
                        cmd.Parameters.AddWithValue("@zoneacres", ZoneAcres);
                        cmd.Parameters.AddWithValue("@yieldgoal", _YieldGoal);
                        cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
                        cmd.Parameters.AddWithValue("@yieldunit", YieldUnit);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Only sets deleted = 1 on the stored row, so the row stays in the table. When requested,
        /// the deleted revision is created before the update, while the fields still hold their
        /// values.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            lock (typeof(DatabaseLocker))
            {
                var sqlupdate = @"Update cropplantingzoneyields set deleted = 1 WHERE cropplantingzoneyieldid=@cropplantingzoneyieldid";
                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sqlupdate, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@cropplantingzoneyieldid", CropPlantingZoneYieldID);
                        cmd.ExecuteNonQuery();
                        // Clear resets every field, setting the ID to Guid.Empty and
                        // ExistsInDatabase to false. After Delete this object no longer refers to
                        // the stored row, and a later Save would insert a new row under a new ID.
                        Clear();
                    }
                    cn.Close();
                }
            }
            // Set after Clear, which had reset it to false, so the object reports itself as
            // deleted.
            this.Deleted = true;

            return true;
        }
    }
}
