/*
 * Keeps one row of the cropinsectseverities table, a severity entry linked to a crop insect
 * through CropInsectID, and moves it to and from SQLite. Loading by ID fills the properties or
 * clears them. SaveObject queries for the ID and then calls UpdateSaved or InsertNew, while Delete
 * only sets the deleted flag. Each public database method catches exceptions, logs them through
 * NLog and returns false instead of throwing. Writes can record a revision through the base class,
 * and each successful write raises a change event with both the insect ID and the severity ID when
 * DBInfo has an event source.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;

namespace CropRecordsClientDB
{
    public class CropInsectSeverity : BaseRow, ICropInsectSeverity
    {
        /// <summary>
        /// Guid.Empty marks an object that has not been saved; SaveObject assigns a new GUID on the
        /// first save.
        /// </summary>
        public Guid CropInsectSeverityID { get; set; } = Guid.Empty;
        public override Guid RowID() { return CropInsectSeverityID; }

        /// <summary>
        /// Stored in the cropinsectid column and passed as the first ID of every change event.
        /// </summary>
        public Guid CropInsectID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each read builds a new CropInsect and loads it from the database, so repeated reads
        /// query again. The property is hidden from the debugger's variable view, and assigning
        /// null leaves CropInsectID unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropInsect CropInsect { get { return new CropInsect(DBInfo, CropInsectID); } set { if (value != null) CropInsectID = value.CropInsectID; } }

        public string Severity { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so newer objects start with larger values.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Stored as 0 or 1 in the obsolete column. Unlike Deleted, Clear resets it.
        /// </summary>
        public Boolean Obsolete { get; set; } = false;

        #region Constructors

        public CropInsectSeverity(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the row is missing or the ID is Guid.Empty, the object is cleared and keeps no ID.
        /// </summary>
        public CropInsectSeverity(DBInfo dbinfo, Guid CropInsectSeverityID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropInsectSeverityID);
        }

        private void init()
        {
            TableName = "cropinsectseverities";
            ObjectName = "cropinsectseverity";
        }

        #endregion Constructors

        #region Saving

        /// <summary>
        ///  Save object
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Writes the row without adding a new revision.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Returns true only when the update or insert succeeded. Unlike CropHealth, no
        /// DatabaseLocker lock is taken here.
        /// </summary>
        public bool SaveObject(Boolean AddRevision)
        {
            bool ret = false;
            try
            {
                // The ID is assigned before the existence check, so the insert below uses it.
                if (CropInsectSeverityID == Guid.Empty) CropInsectSeverityID = Guid.NewGuid();

                bool exists = false;
                string sql = "SELECT cropinsectseverityid FROM cropinsectseverities WHERE cropinsectseverityid=@cropinsectseverityid";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@cropinsectseverityid", CropInsectSeverityID);

                        using (var dt = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                    exists = true;
                            }
                        }
                    }
                    cnn.Close();
                }

                // The query result, not ExistsInDatabase, decides between UPDATE and INSERT.
                if (exists) ret = UpdateSaved(AddRevision);
                else ret = InsertNew(AddRevision);
            }
            catch (System.Exception ex)
            {
                // Any failure in the check or the write is logged and reported as false, so no
                // exception reaches the caller.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        ///  Reloads the object with the most recent version from the DB
        /// </summary>
        /// <returns></returns>
        public bool Reload()
        {
            // After Delete the ID has already been cleared to Guid.Empty, so Reload returns false
            // and clears the object again.
            return Load(CropInsectSeverityID);
        }

        /// <summary>
        ///  Load the object with the given id
        /// </summary>
        public bool Load(Guid CropInsectSeverityIDToLoad)
        {
            bool ret = false;
            try
            {
                // An empty ID skips the query and goes straight to Clear.
                if (CropInsectSeverityIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM cropinsectseverities WHERE cropinsectseverityid=@cropinsectseverityid";

                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@cropinsectseverityid", CropInsectSeverityIDToLoad);

                            using (var dt = new DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    adapter.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        this.CropInsectSeverityID = CropInsectSeverityIDToLoad;

                                        // The stored value is parsed from text. A value that is
                                        // not a GUID throws, and the catch then returns false
                                        // without running Clear, so fields set before it keep
                                        // their values.
                                        this.CropInsectID = new Guid(row["cropinsectid"].ToString());
                                        this.Severity = row["severity"].ToString();
                                        this.SortOrder = (Int64)row["sortorder"];

                                        // Flags come back as 64-bit integers: 0 means false and
                                        // any other value means true.
                                        var del = (Int64)row["deleted"];
                                        Deleted = (del == 0 ? false : true);
                                        var obs = (Int64)row["obsolete"];
                                        Obsolete = (obs == 0 ? false : true);

                                        ret = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }

                        cnn.Close();
                    }
                }
                if (!ret)
                {
                    Clear();
                }
            }
            catch (System.Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <param name="AddRevision">-- Should we add a revision for this?</param>
        private bool UpdateSaved(bool AddRevision)
        {
            bool ret = false;
            try
            {
                // The revision is recorded first, before the row is written.
                if (AddRevision) NewRevision();
                string sql = "UPDATE cropinsectseverities SET severity=@severity,cropinsectid=@cropinsectid,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete  WHERE cropinsectseverityid=@cropinsectseverityid;";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@severity", Severity);
                        cmd.Parameters.AddWithValue("@cropinsectid", CropInsectID);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@cropinsectseverityid", CropInsectSeverityID);
                        Int64 obs = (Obsolete == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", obs);

                        Int64 del = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", del);
                        var res = cmd.ExecuteNonQuery();
                    }

                    cnn.Close();
                }
                ExistsInDatabase = true;
                ret = true;

                // Reached only when the UPDATE did not throw, so the event follows a completed
                // write.
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.CropInsectSeverity_Changed(CropInsectID, CropInsectSeverityID, CREventTypeVerb.Update);
            }
            catch (System.Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Make a new row
        /// </summary>
        /// <param name="AddRevision">-- Should we add a revision for this?</param>
        private bool InsertNew(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision) NewRevision();
                string sql = "INSERT INTO cropinsectseverities (cropinsectseverityid,severity,cropinsectid,deleted,obsolete,sortorder) VALUES (@cropinsectseverityid,@severity,@cropinsectid,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@cropinsectseverityid", CropInsectSeverityID);
                        Int64 del = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", del);
                        cmd.Parameters.AddWithValue("@severity", Severity);
                        cmd.Parameters.AddWithValue("@cropinsectid", CropInsectID);
                        Int64 obs = (Obsolete == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", obs);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                        var res = cmd.ExecuteNonQuery();
                    }

                    cnn.Close();
                }
                ExistsInDatabase = true;

                // Eventfire
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.CropInsectSeverity_Changed(CropInsectID, CropInsectSeverityID, CREventTypeVerb.Create);

                // Returns directly on success; ret only matters on the catch path.
                return true;
            }
            catch (System.Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Deleted and ExistsInDatabase keep their values here. Delete sets Deleted after calling
        /// this.
        /// </summary>
        private void Clear()
        {
            CropInsectSeverityID = Guid.Empty;
            Severity = "";
            CropInsectID = Guid.Empty;
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }

        #endregion Saving

        /// <summary>
        ///  Delete this object
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            return Delete(true);  // Add A revision.
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and the in-memory object is
        /// cleared.
        /// </summary>
        public bool Delete(bool AddRevision) // add revision = false during server syncs
        {
            bool ret = false;
            try
            {
                if (AddRevision) NewDeletedRevision();

                // Both IDs are copied because Clear below empties them, and the Destroy event
                // needs the original values.
                var saveCropInsectID = CropInsectID;
                var saveID = CropInsectSeverityID;

                string sql = "Update cropinsectseverities set deleted=1 WHERE cropinsectseverityid=@cropinsectseverityid";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@cropinsectseverityid", CropInsectSeverityID);
                        var res = cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                Clear();
                // This is set after Clear, so the cleared object still reports itself as deleted.
                Deleted = true;
                ret = true;

                if (DBInfo.CREventSource != null) DBInfo.CREventSource.CropInsectSeverity_Changed(saveCropInsectID, saveID, CREventTypeVerb.Destroy);
            }
            catch (System.Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }
    }
}
