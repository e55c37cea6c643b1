/*
 * Represents one row of the weedstages table: a GUID key, the GUID of the weed it belongs to, a
 * stage name, a sort order, and obsolete and deleted flags. The constructor that takes an ID loads
 * the row through Load, or leaves the object cleared if no row matches. Save chooses between
 * INSERT and UPDATE by checking whether the key is already stored, and Delete only marks the row
 * as deleted. Writes can record a revision through BaseRow and, when DBInfo has a CREventSource,
 * report a Create, Update or Destroy change for the stage ID. Errors are logged through NLog and
 * reported as a false return.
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
    public class WeedStage
        : BaseRow, CropRecordsPCL.Models.IWeedStage
    {
        #region Constructors

        public WeedStage(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// The sync factory uses this constructor so a received revision updates the stored row in
        /// place. When no row matches, the ID comes back empty and the factory sets it afterwards.
        /// </summary>
        public WeedStage(DBInfo dbinfo, Guid WeedStageID)
        {
            init();
            DBInfo = dbinfo;
            Load(WeedStageID);
        }
        /// <summary>
        /// Sets the table and sync object names that BaseRow uses. Both constructors run this
        /// first.
        /// </summary>
        private void init()
        {
            TableName = "weedstages";
            ObjectName = "weedstage";
        }

        #endregion

        #region Properties

        /// <summary>
        /// The stage GUID serves as BaseRow's row ID. It is Guid.Empty until the first save or a
        /// successful Load.
        /// </summary>
        public override Guid RowID()
        {
            return WeedStageID;
        }
        #region WeedStageID
        private Guid _weedstageID = Guid.Empty;
        public Guid WeedStageID
        {
            get
            {
                return _weedstageID;
            }

            set
            {
                _weedstageID = value;
            }
        }
        #endregion
        #region WeedID
        /// <summary>
        /// Links the stage to its weed. It is Guid.Empty until set or loaded.
        /// </summary>
        private Guid _weedID = Guid.Empty;
        public Guid WeedID
        {
            get
            {
                return _weedID;
            }

            set
            {
                _weedID = value;
            }
        }
        #endregion
        #region Stage
        private string _stage = "";
        public string Stage
        {
            get { return _stage; }

            set
            {
                _stage = value;
            }
        }
        #endregion
        #region SortOrder
        /// <summary>
        /// Defaults to the creation time in UTC ticks, so newer stages start with larger values.
        /// One second later adds 10,000,000.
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

        /// <summary>
        /// Each read builds a new Weed from DBInfo and the current WeedID, so repeated reads return
        /// separate objects. Assigning null leaves WeedID unchanged.
        /// </summary>
        public Weed Weed { get { return new Weed(this.DBInfo, this.WeedID); } set { if (value != null) { this.WeedID = value.WeedID; }; } }
        #region Obsolete

        public bool Obsolete { get; set; }

        #endregion

        #endregion

        #region Methods
        #region Save
        /// <summary>
        /// Saves the row and records a new revision, for changes made on this device.
        /// </summary>
        public bool Save()
        {

            return SaveObject(true);
        }


        /// <summary>
        /// Calls SaveObject(false). The V1 sync factory uses this after building the revision
        /// itself, so no second revision is recorded.
        /// </summary>
        public bool Save(Revision rev)
        {

            return SaveObject(false);
        }

        /// <summary>
        /// An empty key is replaced by a new GUID before the existence check, so an unsaved stage
        /// is inserted. A key that is already stored, including one marked deleted, is updated.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool blnReturn = false;
            
            try
            {
                if (WeedStageID == Guid.Empty)
                    WeedStageID = Guid.NewGuid();
                var blnUpdate = false;
                var q = "SELECT weedstageid FROM weedstages WHERE weedstageid=@weedstageid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {

                        cmd.Parameters.AddWithValue("@weedstageid", WeedStageID);
                        using (var dsCheckExists = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dsCheckExists);
                                // A single matching row is enough to choose the update path.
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
                // Failures in either the check or the write end up here and return false.
                NLog.LogManager.GetCurrentClassLogger().Error(e.ToString());
                blnReturn = false;
            }
            return blnReturn;
        }
        #endregion
        #region Load
        /// <summary>
        /// Returns true only when a row was found. An empty ID skips the query and clears the
        /// object.
        /// </summary>
        public bool Load(Guid WeedStageIDToLoad)
        {
            bool blnReturn = false;
            
            try
            {
                if (WeedStageIDToLoad != Guid.Empty)
                {
                    var q = "SELECT * FROM weedstages WHERE weedstageid=@weedstageid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(q, conn))
                        {

                            cmd.Parameters.AddWithValue("@weedstageid", WeedStageIDToLoad);

                            using (var dsGet = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dsGet);
                                    if (dsGet != null && dsGet.Rows.Count > 0)
                                    {
                                        DataRow r = dsGet.Rows[0];
                                        WeedStageID = WeedStageIDToLoad;
                                        // A NULL weedid reads as an empty string, which the Guid
                                        // constructor rejects with a FormatException. The catch
                                        // then returns false without running Clear.
                                        WeedID = new Guid(r["weedid"].ToString());
                                        Stage = r["stage"].ToString();
                                        // The cast expects an integer column. The table's default
                                        // supplies 0 when the value was never set.
                                        SortOrder = (long)r["sortorder"];

                                        // Stored as integers, where any non-zero value means true.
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
                // Clear empties the key, weed link, stage and obsolete flag, and gives the object
                // a fresh tick-based sort order.
                if (!blnReturn)
                {
                    Clear();
                }
 
            }
            catch (Exception e)
            {
                // Fields assigned before an exception keep their values, because Clear is not
                // reached.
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
                // When requested, the revision is recorded before the UPDATE runs.
                if (AddRevision)
                    NewRevision();
                // Every column except the key is rewritten, including weedid, so a stage can be
                // moved to another weed.
                var q = "UPDATE weedstages SET stage=@stage,weedid=@weedid,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete  WHERE weedstageid=@weedstageid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@stage", Stage);
                        cmd.Parameters.AddWithValue("@weedid", WeedID);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@weedstageid", WeedStageID);
                        Int64 intDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", intDeleted);
                        Int64 intObsolete = Obsolete == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@obsolete", intObsolete);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                // The Update event is raised only after the statement has completed without an
                // exception.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedStage_Changed(WeedStageID, CREventTypeVerb.Update);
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
                // As with updates, the revision comes before the INSERT statement.
                if (AddRevision)
                    NewRevision();
                var q = "INSERT INTO weedstages (weedstageid,stage,weedid,deleted,obsolete,sortorder) VALUES (@weedstageid,@stage,@weedid,@deleted,@obsolete,@sortorder);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {

                        cmd.Parameters.AddWithValue("@weedstageid", WeedStageID);
                        Int64 intDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", intDeleted);
                        cmd.Parameters.AddWithValue("@stage", Stage);
                        cmd.Parameters.AddWithValue("@weedid", WeedID);
                        Int64 intObsolete = Obsolete == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@obsolete", intObsolete);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                // The Create event follows a successful insert.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedStage_Changed(WeedStageID, CREventTypeVerb.Create);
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
        /// Deleted and ExistsInDatabase are not reset here. Delete sets Deleted itself after
        /// clearing.
        /// </summary>
        private void Clear()
        {

            WeedStageID = Guid.Empty;
            Stage = "";
            WeedID = Guid.Empty;
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }
        #endregion
        #endregion
        #region Delete
        /// <summary>
        /// Marks the row deleted and records a deleted revision.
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

                // Only the deleted column changes, and the row stays in the table. A later save
                // under the same ID updates it instead of inserting.
                var q = "Update weedstages set deleted=1 WHERE weedstageid=@weedstageid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(q, conn))
                    {
                        cmd.Parameters.AddWithValue("@weedstageid", WeedStageID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                // Clear runs before the event is raised, so the stage ID is kept first for the
                // Destroy event.
                var deletedWeedStageID = WeedStageID;
                Clear();
                // Set after Clear, so the emptied object still reports that it was deleted.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedStage_Changed(deletedWeedStageID, CREventTypeVerb.Destroy);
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
