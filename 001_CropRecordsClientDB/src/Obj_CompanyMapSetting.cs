/*
 * Holds a company's map settings as a JSON string in the companymapsettings table, keyed by
 * CompanyID. CompanyMapSetting loads, saves and soft-deletes its row through separate connections
 * under the lock on DatabaseLocker. It records a local revision unless the data came from the
 * server, and it raises CompanyMapSetting_Changed after each write. CompanyMapSetting_FastUpdate
 * is the bulk path: it carries the same three columns and writes them with one INSERT OR REPLACE
 * on a caller-supplied command, without revisions or events.
 */
using System.ComponentModel.Design;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;
using System;
using System.Data;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using System.Data.SQLite;
using System.Data.Common;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class CompanyMapSetting : BaseRow, ICompanyMapSetting
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string MapSettingsJson { get; set; } = "";
        /// <summary>
        /// This is a typed view over MapSettingsJson. An empty string, or JSON that fails to parse,
        /// yields a fresh default instance. Assigning null stores the text null, which the getter
        /// then returns as null rather than as a default.
        /// </summary>
        public CompanyMapSettingData_V1 MapSettingDataV1
        {
            get
            {
                CropRecordsPCL.Models.CompanyMapSettingData_V1 ret = new();
                try
                {
                    if (MapSettingsJson != "")
                    {
                        ret = JsonConvert.DeserializeObject<CompanyMapSettingData_V1>(MapSettingsJson);
                    }
                }
                catch { }
                return ret;
            }
            set
            {
                MapSettingsJson = JsonConvert.SerializeObject(value);
            }
        }

        #region Properties/Methods - IBaseRow Derived

        /// <summary>
        /// CompanyID is the row key, and the writes here use only the companyid, deleted and
        /// mapsettingsjson columns.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyID;
        }
        #endregion

        #region Constructors

        public CompanyMapSetting(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        public CompanyMapSetting(DBInfo dbinfo, Guid CompanyID)
        {
            init();
            this.DBInfo = dbinfo;
            // Loads at once. If no row exists, the object keeps the requested CompanyID with empty
            // JSON, ready to be saved as a new row.
            Load(CompanyID);
        }
        private void init()
        {
            TableName = "companymapsettings";
            ObjectName = "companymapsetting";
        }
        #endregion

        #region Methods  

        /// <summary>
        /// Used for information from server to update the local client
        /// This will not create a revision.  Revision is created by the sending client
        /// </summary>
        /// <param name="revision"></param>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves the object.
        /// This will create a revision too.
        /// </summary>
        public bool Save()
        {
            SaveObject(true);
            // This returns true whenever SaveObject returns; database failures come out as
            // exceptions, not as false.
            return true;
        }
        /// <summary>
        /// Saves the companymapsetting to the database
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        private void SaveObject(bool AddRevision)
        {
            // A blank CompanyID is replaced by a new Guid before the lookup, so such an object is
            // inserted under an ID that no caller supplied.
            if (CompanyID == Guid.Empty) { CompanyID = Guid.NewGuid(); }

            // Determine if Insert or Update
            bool InsertRequired = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT companyid FROM companymapsettings WHERE companyid=@companyid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand com = new SQLiteCommand(sql, con))
                    {
                        con.Open();
                        com.Parameters.AddWithValue("@companyid", CompanyID);
                        using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(com, TimingLogger))
                        {
                            DataTable table = new DataTable();
                            DataAdapter.Fill(table);
                            if (table != null && table.Rows.Count > 0)
                            {
                                // A found row sets InsertRequired, which sends the save to
                                // UpdateSaved; otherwise InsertNew adds the row.
                                InsertRequired = true;
                            }
                        }
                    }
                    con.Close();
                }
            }
            // The existence check and the write run under separate acquisitions of the lock, not
            // one.
            if (InsertRequired) { UpdateSaved(AddRevision); } else { InsertNew(AddRevision); }
        }
        /// <summary>
        /// Loads the CompanyMapSetting.
        /// </summary>
        public bool Reload() { return Load(CompanyID); }

        /// <summary>
        /// Loads the CompanyMapSetting.
        /// </summary>
        public bool Load(Guid CompanyIDToLoad)
        {
            bool gotRow = false;
            // An empty ID skips the query, so the method returns false after clearing the object.
            if (CompanyIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM companymapsettings WHERE companyid=@companyid";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand com = new SQLiteCommand(sql, con))
                        {
                            com.Parameters.AddWithValue("@companyid", CompanyIDToLoad);
                            using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(com, TimingLogger))
                            {
                                DataTable table = new DataTable();
                                DataAdapter.Fill(table);
                                if (table != null && table.Rows.Count > 0)
                                {
                                    DataRow r = table.Rows[0];
                                    CompanyID = CompanyIDToLoad;
                                    // ToString on a NULL column gives an empty string, which
                                    // MapSettingDataV1 treats as defaults.
                                    MapSettingsJson = r["mapsettingsjson"].ToString();
                                    // The integer deleted column arrives as a long, and any
                                    // non-zero value means deleted.
                                    long deletedflag = (long)r["deleted"];
                                    Deleted = (deletedflag == 0) ? false : true;
                                    gotRow = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            if (!gotRow)
            {
                // No row was found matching this id. clear the object.
                ClearObject();
                // The requested ID is restored after clearing. For example, Load(X) on a missing
                // row leaves CompanyID X with empty JSON and returns false.
                CompanyID = CompanyIDToLoad;
            }
            return gotRow;
        }

        /// <summary>
        /// Updates an existing CompanyMapSetting row in the database
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the UPDATE, and only when AddRevision is true.
            if (AddRevision) { NewRevision(); }
            string updateSQL = "UPDATE companymapsettings SET mapsettingsjson=@mapsettingsjson,deleted=@deleted  WHERE companyid=@companyid;";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand com = new SQLiteCommand(updateSQL, conn))
                    {
                        com.Parameters.AddWithValue("@mapsettingsjson", MapSettingsJson);
                        com.Parameters.AddWithValue("@companyid", CompanyID);
                        long deletedflag = (Deleted == true) ? 1 : 0;
                        com.Parameters.AddWithValue("@deleted", deletedflag);
                        com.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            // ExistsInDatabase and the Update event follow the write and run outside the lock.
            ExistsInDatabase = true;
            DBInfo.CREventSource?.CompanyMapSetting_Changed(CompanyID, CropRecordsClientDB.CREventTypeVerb.Update);
        }
        /// <summary>
        /// Inserts the CompanyMapSetting into the table.
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        private void InsertNew(bool AddRevision)
        {
            // As with updates, the revision comes before the INSERT.
            if (AddRevision) { NewRevision(); }
            // Insert the row.
            DateTime creationDate = DateTime.Now.ToUniversalTime();
            string insertSQL = "INSERT INTO companymapsettings (companyid,deleted,mapsettingsjson) VALUES (@companyid,@deleted,@mapsettingsjson);";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand com = new SQLiteCommand(insertSQL, conn))
                    {
                        com.Parameters.AddWithValue("@companyid", CompanyID);
                        com.Parameters.AddWithValue("@mapsettingsjson", MapSettingsJson);
                        long deletedflag = (Deleted == true) ? 1 : 0;
                        com.Parameters.AddWithValue("@deleted", deletedflag);
                        com.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            ExistsInDatabase = true;
            // The Create event fires once the new row is written.
            DBInfo.CREventSource?.CompanyMapSetting_Changed(CompanyID, CropRecordsClientDB.CREventTypeVerb.Create);
        }

        private void ClearObject()
        {
            CompanyID = Guid.Empty;
            MapSettingsJson = "";
            // Deleted is left unchanged here; Delete sets it to true right after calling this
            // method.
            ExistsInDatabase = false;
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Deletes the CompanyMapSetting row
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        public void Delete(bool AddRevision)
        {
            // The deletion revision is recorded while CompanyID still names the row.
            if (AddRevision) { NewDeletedRevision(); }
            // The ID is cached because ClearObject empties CompanyID before the Destroy event is
            // raised.
            Guid cachedCompanyID = CompanyID;
            lock (typeof(DatabaseLocker))
            {
                // The row is kept and only flagged deleted=1, so a later Load still finds it with
                // Deleted true.
                string sql = "Update companymapsettings set deleted = 1 WHERE companyid=@companyid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand com = new SQLiteCommand(sql, con))
                    {
                        con.Open();
                        com.Parameters.AddWithValue("@companyid", CompanyID);
                        com.ExecuteNonQuery();
                        // Once this runs, CompanyID is Guid.Empty, so a later Save would insert
                        // under a new Guid.
                        ClearObject();
                    }
                    con.Close();
                }
            }
            Deleted = true;
            DBInfo.CREventSource?.CompanyMapSetting_Changed(cachedCompanyID, CropRecordsClientDB.CREventTypeVerb.Destroy);

        }

        #endregion
    }


    /// <summary>
    /// LIGHTWEIGHT Class for fast updates.  Does not Create a Revision, Does not use Prepared Command parameters (like regular fields).
    /// </summary>
    public class CompanyMapSetting_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        /// <summary>
        /// These are public fields filled from the sync payload, and FastInsert2 passes them
        /// straight into the command parameters.
        /// </summary>
        public System.Guid CompanyID = System.Guid.Empty;
        public string MapSettingsJson = "";


        /// <summary>
        /// Implmented from the IBAseRow interface
        /// </summary>
        public bool Deleted;

        /// <summary>
        /// The primary key of this row.
        /// </summary>
        public System.Guid UniqueRowID
        {
            get
            {
                return CompanyID;
            }
        }

        /// <summary>
        /// TableName is settable, but FastInsert2's SQL always targets companymapsettings.
        /// CompareTo and the sync factory read this value.
        /// </summary>
        private string _TableName = "companymapsettings";
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        /// <summary>
        /// Added a call to a version that accepts a command object that can be reused for performance.
        /// </summary>
        /// <param name="commandWrapper"></param>
        /// <param name="ReuseCommand"></param>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite, or this cast throws
            // InvalidCastException.
            CommandWrapperSQLite CWSqlite = (CommandWrapperSQLite)commandWrapper;
            var com = CWSqlite.Cmd1;
            // With ReuseCommand false, a fresh command is built and its SQL and parameters are
            // defined. With true, Cmd1 is taken as already prepared by an earlier false call on
            // the same wrapper.
            if (ReuseCommand == false)
            {
                if (CWSqlite.Cmd1 == null)
                {
                    CWSqlite.Cmd1 = CWSqlite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced, so the wrapper holds
                    // only one open command.
                    CWSqlite.Cmd1.Dispose();
                    CWSqlite.Cmd1 = CWSqlite.Connection.CreateCommand(); ;
                }
                com = CWSqlite.Cmd1;
                com.Parameters.Clear();

                // Insert the row.
                string insertSQL = @"INSERT OR REPLACE INTO companymapsettings (companyid,deleted,mapsettingsjson) VALUES (@companyid,@deleted,@mapsettingsjson);";
                com.CommandText = insertSQL;
                var para_companyid = com.CreateParameter();
                var para_deleted = com.CreateParameter();
                var para_mapsettingsjson = com.CreateParameter();
                para_companyid.ParameterName = "@companyid";
                para_deleted.ParameterName = "@deleted";
                para_mapsettingsjson.ParameterName = "@mapsettingsjson";
                com.Parameters.Add(para_companyid);
                com.Parameters.Add(para_deleted);
                // Parameters are added in the order companyid, deleted, mapsettingsjson, and the
                // indexed assignments below depend on that order.
                com.Parameters.Add(para_mapsettingsjson);
            }

            // Only the values change between calls. If ReuseCommand is true and Cmd1 was never
            // prepared, com is null and this line throws.
            com.Parameters[0].Value = CompanyID;
            long deletedflag = 0;
            deletedflag = (Deleted == true) ? 1 : 0;
            com.Parameters[1].Value = deletedflag;
            com.Parameters[2].Value = MapSettingsJson;
            // INSERT OR REPLACE makes re-applying the same row overwrite the existing row instead
            // of failing on a key conflict.
            com.ExecuteNonQuery();

        }


        /// <summary>
        /// Allows sorting to avoid dead locks.
        /// </summary>
        /// <param name="baserow2"></param>
        /// <returns></returns>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Ordering uses only the table names, so the row IDs play no part in the sort.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }


    }
}
