/*
 * Represents one row of the SQLite weedseverities table: a GUID key, a severity text, a sort
 * order, and obsolete and deleted flags. The constructor that takes an ID calls Load, which either
 * fills the fields from the stored row or resets them. Save and Delete write the row back, and
 * each statement opens its own connection. Deleting only sets the deleted column. Each write can
 * record a revision through BaseRow and, when DBInfo has a CREventSource, reports the ID with a
 * Create, Update or Destroy verb. Failures are logged through NLog and returned as false rather
 * than thrown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;
using NLog;
namespace CropRecordsClientDB
{
    public class WeedSeverity
        : BaseRow, CropRecordsPCL.Models.IWeedSeverity
    {
        #region Constructors

        public WeedSeverity(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the ID is empty or no row matches, the object ends up cleared, with an empty
        /// WeedSeverityID, instead of the constructor failing.
        /// </summary>
        public WeedSeverity(DBInfo dbinfo, Guid WeedSeverityID)
        {
            init();
            DBInfo = dbinfo;
            Load(WeedSeverityID);
        }
        /// <summary>
        /// Sets the table and sync object names used by BaseRow. Both constructors call this before
        /// anything else.
        /// </summary>
        private void init()
        {
            TableName = "weedseverities";
            ObjectName = "weedseverity";
        }

        #endregion

        #region Properties

        /// <summary>
        /// The GUID key serves as BaseRow's row ID. It stays Guid.Empty until the first save or a
        /// successful Load.
        /// </summary>
        public override Guid RowID()
        {
            return WeedSeverityID;
        }
        #region WeedSeverityID
        private Guid _weedSeverityID = Guid.Empty;
        public Guid WeedSeverityID
        {
            get
            {
                return _weedSeverityID;
            }

            set
            {
                _weedSeverityID = value;
            }
        }
        #endregion
        #region Severity
        private string _severity = "";
        public string Severity
        {
            get { return _severity; }

            set
            {
                _severity = value;
            }
        }
        #endregion
        #region SortOrder
        /// <summary>
        /// The default is the current UTC tick count, so a severity created later starts with a
        /// larger value. A row created one second after another is 10,000,000 higher.
        /// </summary>
        private long _SortOrder = DateTime.UtcNow.Ticks;
        public long SortOrder
        {
            get { return _SortOrder; }

            set
            {
                _SortOrder = value;
            }
        }
        #endregion

        #region Obsolete

        public bool Obsolete { get; set; }

        #endregion

        #endregion

        #region Methods
        #region Save
        /// <summary>
        /// Saves the row and records a new revision. WeedSeverity_Manager uses this for its
        /// reordering.
        /// </summary>
        public bool Save()
        {

            return SaveObject(true);
        }


        /// <summary>
        /// Calls SaveObject(false), so this call records no new revision.
        /// </summary>
        public bool Save(Revision rev)
        {

            return SaveObject(false);
        }

        /// <summary>
        /// Chooses between insert and update by first selecting the ID. An object with an empty ID
        /// gets a new GUID here, so a new object takes the insert path on its first save.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool blnReturn = false;
            
            try
            {
                if (WeedSeverityID == Guid.Empty)
                    WeedSeverityID = Guid.NewGuid();
                var blnUpdate = false;
                var q = "SELECT weedseverityid FROM weedseverities WHERE weedseverityid=@weedseverityid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {

                        cmd.Parameters.AddWithValue("@weedseverityid", WeedSeverityID);
                        using (var dsCheckExists = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dsCheckExists);
                                // Any returned row means the ID is already stored. The select has
                                // no deleted filter, so a soft-deleted row is updated rather than
                                // inserted a second time.
                                if (dsCheckExists != null && dsCheckExists.Rows.Count > 0)
                                    blnUpdate = true;
                            }
                        }
                    }
                    conn.Close();
                }


                if (blnUpdate)
                {

                    blnReturn = UpdateSaved(AddRevision);

                }
                else
                {
                    blnReturn = InsertNew(AddRevision);
                }

            }
            catch (Exception e)
            {
                // Errors from the existence check or from the chosen write arrive here, are
                // logged, and turn into a false result.
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }
        #endregion
        #region Load
        /// <summary>
        /// Returns true only when a row was found. An empty ID skips the query entirely and goes
        /// straight to Clear.
        /// </summary>
        public bool Load(Guid WeedSeverityIDToLoad)
        {
            bool blnReturn = false;
            
            try
            {
                if (WeedSeverityIDToLoad != Guid.Empty)
                {
                    var q = "SELECT * FROM weedseverities WHERE weedseverityid=@weedseverityid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(q, conn))
                        {

                            cmd.Parameters.AddWithValue("@weedseverityid", WeedSeverityIDToLoad);

                            using (var dsGet = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dsGet);
                                    if (dsGet != null && dsGet.Rows.Count > 0)
                                    {
                                        DataRow r = dsGet.Rows[0];
                                        WeedSeverityID = WeedSeverityIDToLoad;
                                        // A NULL severity comes back as DBNull, whose ToString
                                        // gives an empty string.
                                        Severity = r["severity"].ToString();
                                        // The cast needs sortorder stored as an integer. The table
                                        // default is 0.
                                        SortOrder = (long)r["sortorder"];

                                        // deleted and obsolete are stored as integers, and any
                                        // non-zero value reads as true.
                                        var del = (Int64)r["deleted"];
                                        Deleted = del == 0 ? false : true;
                                        var obs = (Int64)r["obsolete"];
                                        Obsolete = obs == 0 ? false : true;
                                        blnReturn = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                // Clear resets the key, text, sort order and obsolete flag. A failed lookup
                // therefore leaves a blank object whose next Save inserts under a new GUID.
                if (!blnReturn)
                {
                    Clear();
                }
 
            }
            catch (Exception e)
            {
                // An exception skips Clear, so any fields assigned before the failure keep their
                // new values.
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }
        #endregion

        #region Private methods
        #region UpdateSaved
        private bool UpdateSaved(bool AddRevision)
        {
            bool blnReturn = false;

            try
            {
                // NewRevision runs before the UPDATE statement is executed.
                if (AddRevision)
                    NewRevision();
                var q = "UPDATE weedseverities SET severity=@severity,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete  WHERE weedseverityid=@weedseverityid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@severity", Severity);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@weedseverityid", WeedSeverityID);
                        // Booleans are written as 0 or 1, matching the integer columns that Load
                        // reads back.
                        Int64 intDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", intDeleted);
                        Int64 intObsolete = Obsolete == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@obsolete", intObsolete);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                // The Update event is raised only after the statement has run without an
                // exception.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedSeverity_Changed(WeedSeverityID, CREventTypeVerb.Update);
                }
                blnReturn = true;
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                blnReturn = false;
            }
            return blnReturn;
            
        }
        #endregion
        #region InsertNew
        private bool InsertNew(bool AddRevision)
        {
            bool blnReturn = false;
            
            try
            {
                // As in UpdateSaved, the revision is recorded before the INSERT runs.
                if (AddRevision)
                    NewRevision();
                var q = "INSERT INTO weedseverities (weedseverityid,severity,deleted,obsolete,sortorder) VALUES (@weedseverityid,@severity,@deleted,@obsolete,@sortorder);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {

                        cmd.Parameters.AddWithValue("@weedseverityid", WeedSeverityID);
                        Int64 intDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", intDeleted);
                        cmd.Parameters.AddWithValue("@severity", Severity);
                        Int64 intObsolete = Obsolete == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@obsolete", intObsolete);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                // The Create event is raised only after the row has been inserted.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedSeverity_Changed(WeedSeverityID, CREventTypeVerb.Create);
                }
                return true;
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }
        #endregion

        #region Clear
        /// <summary>
        /// Deleted and ExistsInDatabase are left as they are. Delete sets Deleted itself after
        /// calling this.
        /// </summary>
        private void Clear()
        {

            WeedSeverityID = Guid.Empty;
            Severity = "";

            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }
        #endregion
        #endregion
        #region Delete
        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public bool Delete()
        {

            return Delete(true);
        }
        public bool Delete(bool AddRevision)
        {
            bool blnReturn = false;
            
            try
            {
                if (AddRevision)
                    NewDeletedRevision();

                // Soft delete: the row stays in the table with deleted=1. A later SaveObject for
                // the same ID finds it and takes the update path.
                var q = "Update weedseverities set deleted=1 WHERE weedseverityid=@weedseverityid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@weedseverityid", WeedSeverityID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                // Clear empties WeedSeverityID before the event fires, so the deleted ID is kept
                // for the Destroy event.
                var deletedID = WeedSeverityID;
                Clear();
                // Set after Clear, so the in-memory object still reports the deletion even though
                // its key is now empty.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedSeverity_Changed(deletedID, CREventTypeVerb.Destroy);
                }
                blnReturn = true;
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }
        #endregion
        #endregion
    }


}
