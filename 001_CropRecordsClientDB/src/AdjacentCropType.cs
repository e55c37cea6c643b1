/*
 * Stores one adjacent crop type as a row of the adjacentcroptypes SQLite table, with a name, a
 * sort order and a soft-delete flag. The constructor that takes an ID loads that row at once; if
 * the ID is empty or no row matches, the object is reset to fresh values. Save first looks the ID
 * up and then runs an UPDATE or an INSERT. Delete only sets deleted to 1, so the row stays in the
 * table. Each database step opens and closes its own connection, and the row must have its DBInfo
 * set before any of these calls.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class AdjacentCropType : BaseRow, IAdjacentCropType
    {
        /// <summary>
        /// Returns AdjacentCropTypeID as the row's key, so it stays Guid.Empty until Load finds a
        /// row or SaveObject assigns a new ID.
        /// </summary>
        public override Guid RowID()
        {
            return this.AdjacentCropTypeID;
        }

        public Guid AdjacentCropTypeID { get; set; } = Guid.Empty;
        public string AdjacentCropTypeName { get; set; } = "";
        /// <summary>
        /// The default is the current UTC tick count, so rows created later sort after earlier
        /// ones. For example, a row made at 5000 ticks sorts ahead of one made at 5001.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public AdjacentCropType(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads at once. An ID that is missing or empty leaves the object cleared rather than
        /// throwing.
        /// </summary>
        public AdjacentCropType(DBInfo dbinfo, Guid cropID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(cropID);
        }
        /// <summary>
        /// TableName and ObjectName go to the base row, and both must be set before any load or
        /// save.
        /// </summary>
        private void init()
        {
            TableName = "adjacentcroptypes";
            ObjectName = "adjacentcroptype";
        }

        /// <summary>
        /// Reads the first row that matches the ID and copies its columns into the properties. It
        /// returns false, and calls ClearObject, when the ID is Guid.Empty or no row is found.
        /// </summary>
        private bool Load(Guid adjacentCropTypeID)
        {
            bool retval = false;
            if (adjacentCropTypeID != Guid.Empty)
            {
                string Query = @"SELECT * FROM adjacentcroptypes WHERE adjacentcroptypeid=@adjacentcroptypeid";

                using (var sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    sqlite_conn.Open();

                    using (var cmd = new SQLiteCommand(Query, sqlite_conn))
                    {
                        cmd.Parameters.AddWithValue("@adjacentcroptypeid", adjacentCropTypeID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter Adapter = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                Adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    this.AdjacentCropTypeID = adjacentCropTypeID;
                                    this.AdjacentCropTypeName = row["adjacentcroptypename"].ToString();
                                    // The deleted column holds an INTEGER 0 or 1, which SQLite
                                    // returns as Int64. Any nonzero value counts as deleted.
                                    Int64 deletedValue = (Int64)row["deleted"];
                                    this.Deleted = (deletedValue != 0);
                                    this.SortOrder = (long)row["sortorder"];
                                    retval = true;
                                }
                            }
                        }
                    }
                    sqlite_conn.Close();
                }
            }

            if (retval == false)
            {
                ClearObject();
            }
            return retval;
        }
        /// <summary>
        /// Resets the ID, name and sort order to the same defaults a new object gets. Deleted is
        /// not touched here.
        /// </summary>
        private void ClearObject()
        {
            this.AdjacentCropTypeID = Guid.Empty;
            this.AdjacentCropTypeName = "";
            this.SortOrder = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// Passes false, so a save from this overload records no new revision. The sync factory
        /// uses this overload to apply a revision that came in from elsewhere.
        /// </summary>
        public void Save(Revision revision)
        {
            this.SaveObject(false);
        }
        public void Save()
        {
            this.SaveObject(true);
        }
        /// <summary>
        /// The lookup runs first because the same object may be new or already stored. Its answer
        /// chooses between UPDATE and INSERT, which keeps a second save of the same ID from
        /// inserting a duplicate key.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool retval = false;
            // A new row gets its ID here, before the lookup, so the later INSERT always has a
            // non-empty primary key.
            if (this.AdjacentCropTypeID == Guid.Empty)
            {
                this.AdjacentCropTypeID = Guid.NewGuid();
            }
            bool ExistsInDatabase = false;
            string Query = "Select adjacentcroptypeid From adjacentcroptypes WHERE adjacentcroptypeid=@adjacentcroptypeid";

            using (var sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
            {
                sqlite_conn.Open();

                using (var cmd = new SQLiteCommand(Query, sqlite_conn))
                {
                    cmd.Parameters.AddWithValue("@adjacentcroptypeid", this.AdjacentCropTypeID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter Adapter = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            Adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ExistsInDatabase = true;
                            }
                        }
                    }
                }
                sqlite_conn.Close();
            }
            if (ExistsInDatabase)
            {
                retval = UpdateSaved(AddRevision);
            }
            else
            {
                retval = InsertNew(AddRevision);
            }

            return retval;
        }
        private bool UpdateSaved(bool AddRevision)
        {
            bool retval = false;

            // The revision is created before the UPDATE, through the base row, and only when the
            // caller asks for one.
            if (AddRevision)
            {
                this.NewRevision();
            }

            string Query = "UPDATE adjacentcroptypes SET adjacentcroptypename=@adjacentcroptypename,sortorder=@sortorder,deleted=@deleted " +
                " WHERE adjacentcroptypeid=@adjacentcroptypeid;";

            using (var sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
            {
                sqlite_conn.Open();

                using (var cmd = new SQLiteCommand(Query, sqlite_conn))
                {
                    cmd.Parameters.AddWithValue("@adjacentcroptypename", this.AdjacentCropTypeName);
                    cmd.Parameters.AddWithValue("@adjacentcroptypeid", this.AdjacentCropTypeID);
                    cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                    // The bool is stored as an integer, 1 for deleted and 0 otherwise, to match
                    // the INTEGER deleted column.
                    Int64 tempValue = (this.Deleted == true ? 1 : 0);
                    cmd.Parameters.AddWithValue("@deleted", tempValue);
                    cmd.ExecuteNonQuery();
                }
                sqlite_conn.Close();
            }
            // Marks the object as stored, so the base row can tell it is no longer new.
            this.ExistsInDatabase = true;
            return retval;
        }
        private bool InsertNew(bool AddRevision)
        {
            bool retval = false;

            if (AddRevision)
            {
                this.NewRevision();
            }

            // The column order here does not have to match the order the parameters are added in,
            // because SQLite binds them by name.
            string Query = "INSERT INTO adjacentcroptypes (adjacentcroptypeid,deleted,adjacentcroptypename,sortorder) " +
                "VALUES (@adjacentcroptypeid,@deleted,@adjacentcroptypename,@sortorder);";

            using (var sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
            {
                sqlite_conn.Open();

                using (var cmd = new SQLiteCommand(Query, sqlite_conn))
                {
                    cmd.Parameters.AddWithValue("@adjacentcroptypename", this.AdjacentCropTypeName);
                    cmd.Parameters.AddWithValue("@adjacentcroptypeid", this.AdjacentCropTypeID);
                    Int64 tempValue = (this.Deleted == true ? 1 : 0);
                    cmd.Parameters.AddWithValue("@deleted", tempValue);
                    cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                    cmd.ExecuteNonQuery();
                    retval = true;
                }
                sqlite_conn.Close();
            }
            this.ExistsInDatabase = true;
            return retval;
        }

        public void Delete()
        {
            this.Delete(true);
        }
        /// <summary>
        /// This is a soft delete: only the deleted flag changes, and the name and sort order stay
        /// in the table. The public Delete() overload passes true, so it also records a deleted
        /// revision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }

            string Query = "Update adjacentcroptypes set deleted = 1" +
             " WHERE adjacentcroptypeid=@adjacentcroptypeid";

            using (var sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
            {
                sqlite_conn.Open();

                using (var cmd = new SQLiteCommand(Query, sqlite_conn))
                {
                    cmd.Parameters.AddWithValue("@adjacentcroptypeid", this.AdjacentCropTypeID);
                    cmd.ExecuteNonQuery();
                }
                sqlite_conn.Close();
            }
            this.Deleted = true;
        }
    }
}
