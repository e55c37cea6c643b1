/*
 * A weed-distribution row stored in the local SQLite table "weeddistributions". Each database
 * operation opens its own connection, logs any exception and then returns false instead of
 * throwing. Constructing with an ID loads the row, and Load resets the fields when nothing
 * matches. SaveObject looks the ID up and then calls UpdateSaved or InsertNew. Those two, and
 * Delete, raise a change event through DBInfo.CREventSource when one is set. Delete is a soft
 * delete that only sets deleted=1.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{

    public class WeedDistribution : BaseRow, IWeedDistribution
    {
        /// <summary>
        /// Supplies BaseRow with this row's key, the weed-distribution ID.
        /// </summary>
        public override Guid RowID()
        {
            return WeedDistributionID;
        }

        public bool Obsolete { get; set; }

        public Guid WeedDistributionID { get; set; } = Guid.Empty;
        public String Distribution { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC ticks, so a row created without an explicit order gets a
        /// large value that grows with creation time.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public WeedDistribution(DBInfo dbinfo)
        {
            init();

            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If the ID is not found, Load clears the fields and leaves the ID empty, so a later Save
        /// assigns a fresh Guid and inserts.
        /// </summary>
        public WeedDistribution(DBInfo dbinfo, Guid WeedDistributionID)
        {
            init();

            this.DBInfo = dbinfo;
            Load(WeedDistributionID);
        }

        private void init()
        {
            TableName = "weeddistributions";
            ObjectName = "weeddistribution";
        }

        /// <summary>
        /// Passes true, so a local revision is created before the write.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Called by the sync factory with a received revision. It passes false, so no new local
        /// revision is created.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Upserts the row and reports success; any exception is logged and gives false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                // An empty ID marks a new row. Giving it a Guid here makes the existence check
                // miss, so InsertNew runs.
                if(WeedDistributionID == Guid.Empty)
                {
                    WeedDistributionID = Guid.NewGuid();
                }
                bool exists = false;

                string sql = "SELECT weeddistributionid FROM weeddistributions WHERE weeddistributionid=@weeddistributionid";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@weeddistributionid", WeedDistributionID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                // Any returned row counts as existing; more than one match is
                                // treated the same as one.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                if (exists)
                {
                    Result = UpdateSaved(AddRevision);
                }
                else
                {
                    Result = InsertNew(AddRevision);

                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// Returns true only when a row with this ID is found. An empty ID or no match clears the
        /// fields. An exception returns false without clearing, so fields read before the failure
        /// remain.
        /// </summary>
        public bool Load(Guid WeedDistributionIDToLoad)
        {
            bool result = false;
            try
            {
                if (WeedDistributionIDToLoad != Guid.Empty)
                {
                    String sql = "SELECT * FROM weeddistributions WHERE weeddistributionid=@weeddistributionid";
                    using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@weeddistributionid", WeedDistributionIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {

                                    da.Fill(dt);
                                    // A record was returned so it exists, load the data
                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            var row = dt.Rows[0];

                                            this.WeedDistributionID = WeedDistributionIDToLoad;
                                            Distribution = row["distribution"].ToString();
                                            // SQLite INTEGER columns come back as long, hence the
                                            // direct casts. A NULL stored in any of these columns
                                            // makes the cast throw, which lands in the catch and
                                            // returns false.
                                            SortOrder = (long)row["sortorder"];
                                            long TempDeleted = (long)row["deleted"];
                                            // Stored as an integer: 0 is false and any other value
                                            // is true.
                                            this.Deleted = (TempDeleted == 0 ? false : true);
                                            long TempObsolete = (long)row["obsolete"];
                                            this.Obsolete = (TempObsolete == 0 ? false : true);
                                            result = true;
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                if (!result)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Overwrites every column of the existing row. When AddRevision is set, the revision is
        /// created before the UPDATE runs.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string sql = "UPDATE weeddistributions SET distribution=@distribution,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete " +
                                " WHERE weeddistributionid=@weeddistributionid;";

                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {

                        cmd.Parameters.AddWithValue("@distribution", Distribution);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                        cmd.Parameters.AddWithValue("@weeddistributionid", WeedDistributionID);
                        // Booleans are written as 1 or 0 to match the INTEGER columns and the
                        // reading in Load.
                        long TempDeleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", TempDeleted);
                        long TempObsolete = Obsolete == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", TempObsolete);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // The event is raised only after the write succeeded, with the Update verb.
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.WeedDistribution_Changed(WeedDistributionID, CREventTypeVerb.Update);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// Inserts the row with all five columns. The revision, when requested, is created first,
        /// and subscribers are told with the Create verb.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string sql = "INSERT INTO weeddistributions " +
                                "(weeddistributionid,distribution,deleted,obsolete,sortorder) " +
                                "VALUES (@weeddistributionid,@distribution,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@weeddistributionid", WeedDistributionID);
                        long TempDeleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", TempDeleted);

                        cmd.Parameters.AddWithValue("@distribution", Distribution);
                        long TempObsolete = Obsolete == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", TempObsolete);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.WeedDistribution_Changed(WeedDistributionID, CREventTypeVerb.Create);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// Resets the row to a new-row state. Deleted is not touched, which lets Delete set it
        /// after clearing.
        /// </summary>
        private void Clear()
        {
            WeedDistributionID = Guid.Empty;
            Distribution = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }

        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and no other column changes.
        /// With AddRevision a deleted revision is recorded first.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                string sql = "Update weeddistributions set deleted=1 WHERE weeddistributionid=@weeddistributionid";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@weeddistributionid", WeedDistributionID);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                // The ID is captured before Clear empties it, so the Destroy event still names the
                // removed row.
                Guid DeletedID = WeedDistributionID;
                Clear();
                this.Deleted = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.WeedDistribution_Changed(DeletedID, CREventTypeVerb.Destroy);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }
    }
}
