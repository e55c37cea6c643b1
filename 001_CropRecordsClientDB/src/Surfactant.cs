/*
 * Maps one row of the surfactants table (ID, name and deleted flag) onto an object. All of its
 * database work runs inside lock(typeof(DatabaseLocker)), which serializes it with other code in
 * the process that locks on the same type. The two-argument constructor loads the row. Save checks
 * whether the ID exists and then updates or inserts, and Delete sets the deleted column. No method
 * here catches exceptions, so SQLite errors reach the caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class Surfactant : BaseRow, ISurfactant
    {
        /// <summary>
        /// Guid.Empty means no ID yet; SaveObject assigns a new Guid before writing.
        /// </summary>
        public Guid SurfactantID { get; set; } = Guid.Empty;
        public String SurfactantName { get; set; } = "";

        #region Constructors

        public Surfactant(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row with the given ID; when none matches, ID and name are cleared.
        /// </summary>
        public Surfactant(DBInfo dbinfo, Guid cropHealthID)
        {
            init();
            DBInfo = dbinfo;
            Load(cropHealthID);
        }

        void init()
        {
            TableName = "surfactants";
            ObjectName = "surfactant";
        }

        #endregion Constructors

        #region Load

        /// <summary>
        /// Returns true only when a row is found; an empty ID skips the query and goes straight to
        /// ClearObject.
        /// </summary>
        bool Load(Guid surfactantID)
        {
            bool result = false;

            if (surfactantID != Guid.Empty)
            {
                // Locking on the Type object serializes this query with every other block in the
                // process that locks on typeof(DatabaseLocker).
                lock (typeof(DatabaseLocker))
                {
                    String command = "SELECT * FROM surfactants WHERE surfactantid=@surfactantid";
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                        {
                            cmd.Parameters.AddWithValue("@surfactantid", surfactantID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    // The ID is set only on a match; on a miss ClearObject leaves
                                    // it empty.
                                    SurfactantID = surfactantID;
                                    SurfactantName = row["surfactantname"].ToString();
                                    // The cast needs the provider to return deleted as Int64;
                                    // anything else throws to the caller.
                                    Int64 intdeleted = (Int64)row["deleted"];
                                    Deleted = intdeleted != 0;

                                    result = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // Only ID and name are reset here; Deleted and ExistsInDatabase keep whatever they
            // held before.
            if (!result)
            {
                ClearObject();
            }

            return result;
        }

        #endregion Load

        #region Clear

        void ClearObject()
        {
            SurfactantID = Guid.Empty;
            SurfactantName = "";
        }

        #endregion Clear

        #region Save

        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Chooses UPDATE or INSERT by selecting the ID first; the lock is released after the
        /// check, and UpdateSaved or InsertNew take it again for the write.
        /// </summary>
        void SaveObject(bool AddRevision)
        {
            // A new object gets its ID here, so the check finds nothing and InsertNew runs.
            if (SurfactantID == Guid.Empty)
            {
                SurfactantID = Guid.NewGuid();
            }

            bool save = false;
            lock (typeof(DatabaseLocker))
            {
                String command = "Select surfactantid From surfactants WHERE surfactantid=@surfactantid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                {
                    connection.Open();
                    cmd.Parameters.AddWithValue("@surfactantid", SurfactantID);
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            save = true;
                        }
                    }
                    connection.Close();
                }
            }
            if (save)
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

        /// <summary>
        /// NewRevision, when requested, runs before the lock is taken and before the UPDATE.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // Updates name and deleted for the row with this ID; if no row matches, the
                // statement changes nothing and ExistsInDatabase is still set true.
                String command = "UPDATE surfactants SET surfactantname=@surfactantname,deleted=@deleted  WHERE surfactantid=@surfactantid;";



                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                    {
                        cmd.Parameters.AddWithValue("@surfactantname", SurfactantName);
                        cmd.Parameters.AddWithValue("@surfactantid", SurfactantID);
                        // Deleted is stored as 1 or 0; Load reads any nonzero value as true.
                        Int64 intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Inserts ID, deleted and name; a failing INSERT throws to the caller, since nothing here
        /// catches it.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                String command = "INSERT INTO surfactants (surfactantid,deleted,surfactantname) VALUES (@surfactantid,@deleted,@surfactantname);";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                    {
                        cmd.Parameters.AddWithValue("@surfactantname", SurfactantName);
                        cmd.Parameters.AddWithValue("@surfactantid", SurfactantID);
                        Int64 intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
            }
        }

        #endregion Save

        #region Delete

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: only the deleted column is set, and NewDeletedRevision runs first when
        /// AddRevision is true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                String command = "Update surfactants set deleted = 1 WHERE surfactantid=@surfactantid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                {
                    connection.Open();
                    cmd.Parameters.AddWithValue("@surfactantid", SurfactantID);
                    cmd.ExecuteNonQuery();
                    // The ID was already bound as a parameter, so emptying it here after the
                    // UPDATE does not affect the statement.
                    ClearObject();
                    connection.Close();
                }
            }
            // After Delete the object has an empty ID and name with Deleted true; ExistsInDatabase
            // is not changed.
            Deleted = true;
        }

        #endregion Delete

        /// <summary>
        /// Reports SurfactantID as the row ID, which is Guid.Empty after Delete or a failed Load.
        /// </summary>
        public override Guid RowID()
        {
            return SurfactantID;
        }
    }

}
