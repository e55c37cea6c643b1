/*
 * Keeps one crop health row of the local SQLite table crophealths in memory and moves it to and
 * from the database. The constructor that takes an ID calls Load, which fills the properties from
 * the row or clears them when none is found. Save first queries for the row's ID and then runs an
 * UPDATE or an INSERT. Delete only sets the deleted flag. Every database step runs under a lock on
 * the DatabaseLocker type, and each write records a revision through the base class and then
 * notifies DBInfo.CREventSource when one is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using ExcelDataReader;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CropHealth : BaseRow, ICropHealth
    {
        /// <summary>
        /// Guid.Empty marks an object that has not been saved yet; SaveObject assigns a new GUID
        /// before the first write.
        /// </summary>
        public Guid CropHealthID { get; set; } = Guid.Empty;
        public override Guid RowID() { return CropHealthID; }
        public string CropHealthName { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so an object created one second later starts
        /// 10,000,000 ticks higher.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        #region Constructors
        /// <summary>
        /// DBInfo must be set before any database call, because every query reads its connection
        /// string from it.
        /// </summary>
        public CropHealth(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the row is missing or the ID is Guid.Empty, the object comes back cleared, with
        /// CropHealthID equal to Guid.Empty rather than the ID passed in.
        /// </summary>
        public CropHealth(DBInfo dbinfo, Guid cropHealthID)
        {
            init();
            DBInfo = dbinfo;
            Load(cropHealthID);
        }

        /// <summary>
        /// Sets the table and object names that BaseRow keeps for this row type.
        /// </summary>
        private void init()
        {
            TableName = "crophealths";
            ObjectName = "crophealth";
        }

        #endregion Constructors

        #region DatabaseActions
        /// <summary>
        /// Returns true only when a row with this ID exists. Deleted rows are still loaded, and
        /// Deleted is set from the stored flag.
        /// </summary>
        private bool Load(Guid crophealthID)
        {
            var found = false;
            if (crophealthID != Guid.Empty)
            {
                // Locking on the DatabaseLocker type serialises this read with the other database
                // steps in this class that take the same lock.
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM crophealths WHERE crophealthid=@crophealthid";

                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@crophealthid", crophealthID);
                            using (var adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    this.CropHealthID = crophealthID;

                                    this.CropHealthName = row["crophealthname"].ToString();

                                    // The flag comes back as a 64-bit integer: 0 means false and
                                    // any other value means true.
                                    var del = (Int64)row["deleted"];
                                    Deleted = (del == 0 ? false : true);
                                    this.SortOrder = (Int64)row["sortorder"];

                                    found = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }

                        cnn.Close();
                    }
                }
            }
            // An empty ID and a missing row both end here, so the caller sees a cleared object and
            // a false result.
            if (!found)
            {
                ClearObject();
            }
            return found;
        }

        /// <summary>
        /// Deleted and ExistsInDatabase are not reset here, so they keep their earlier values.
        /// </summary>
        private void ClearObject()
        {
            CropHealthID = Guid.Empty;
            CropHealthName = "";
            SortOrder = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// Always records a new revision before it inserts or updates.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        ///  Save object
        /// </summary>
        /// <param name="AddRevision">-- True to add the revision.
        ///                               Some updates happen when creating new objects from the server so
        ///                               we do not want to add a revision because it is already there.</param>
        private void SaveObject(bool AddRevision)
        {
            // The ID is assigned before the existence check, so the INSERT below uses this same
            // GUID.
            if (CropHealthID == Guid.Empty)
            {
                CropHealthID = Guid.NewGuid();
            }

            // The row is looked up by ID rather than read from ExistsInDatabase, so a row written
            // through another instance is updated instead of inserted a second time.
            bool exists = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select crophealthid From crophealths WHERE crophealthid=@crophealthid";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@crophealthid", CropHealthID);
                        using (var adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                exists = true;
                            }
                        }
                    }

                    cnn.Close();
                }
            }

            // UpdateSaved and InsertNew each take the lock again on their own.
            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        public void Save(Revision rev)
        {
        }

        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded first, outside the lock, before the row is written.
            if (AddRevision) NewRevision();
            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE crophealths SET crophealthname=@crophealthname,deleted=@deleted,sortorder=@sortorder  WHERE crophealthid=@crophealthid;";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@crophealthname", CropHealthName);
                        cmd.Parameters.AddWithValue("@crophealthid", CropHealthID);
                        Int64 del = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", del);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        var res = cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // The Update event is raised while the lock is still held, after the connection
                // has closed.
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null) DBInfo.CREventSource.CropHealth_Changed(CropHealthID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Make a new row
        /// </summary>
        /// <param name="AddRevision">-- Some updates happen when creating new objects from the server so
        ///                               we do not want to add a revision because it is already there.</param>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) NewRevision();
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO crophealths (crophealthid,deleted,crophealthname,sortorder) VALUES (@crophealthid,@deleted,@crophealthname,@sortorder);";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@crophealthname", CropHealthName);
                        cmd.Parameters.AddWithValue("@crophealthid", CropHealthID);
                        Int64 del = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", del);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                        var res = cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;

                // Listeners get the Create verb. The event is skipped when DBInfo has no event
                // source.
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.CropHealth_Changed(CropHealthID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and a deleted revision is
        /// recorded first.
        /// </summary>
        public void Delete()
        {
            NewDeletedRevision();

            // The ID is copied because ClearObject below resets CropHealthID to Guid.Empty, and
            // the Destroy event still needs the original value.
            var saveID = CropHealthID;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Update crophealths set deleted = 1 WHERE crophealthid=@crophealthid";

                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@crophealthid", CropHealthID);
                        var res = cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    cnn.Close();
                }
            }
            // This is set after ClearObject, so the cleared object still reports itself as
            // deleted.
            Deleted = true;

            if (DBInfo.CREventSource != null) DBInfo.CREventSource.CropHealth_Changed(saveID, CREventTypeVerb.Destroy);
        }
        #endregion DatabaseActions

    }
}
