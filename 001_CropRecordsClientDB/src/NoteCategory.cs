/*
 * Stores note categories in the notecategories table. NoteCategory gets its table and object
 * names, connection info and revision calls from BaseRow. SaveObject checks whether the ID exists
 * and sends the row to UpdateSaved or InsertNew, Load fills fields from one row, and Delete marks
 * the row deleted=1. Writes can record a revision first, then raise a Create, Update or Destroy
 * event when DBInfo.CREventSource is set. Public operations log exceptions through NLog and return
 * false. NoteCategory_FastUpdate writes the same columns through a reusable command for bulk
 * upserts.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    // Class that handles the logic for accessing and storing data from the User db

    public class NoteCategory : BaseRow, INoteCategory
    {
        /// <summary>
        /// Always returns the current NoteCategoryID, which is Guid.Empty until the first save
        /// assigns one.
        /// </summary>
        public override Guid RowID() { return NoteCategoryID; }
        public Guid NoteCategoryID { get; set; } = Guid.Empty;
        public string NoteCategoryName { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so a category created later gets a larger value
        /// and sorts after earlier ones unless this is changed.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        
        public bool Obsolete { get; set; } = false;

        /// <summary>
        /// Kept as an int so it can be bound straight to the integer notetype column. The property
        /// casts both ways, so an int with no matching enum member still round-trips.
        /// </summary>
        private int _NoteType = 0;
        public NoteType NoteType { get { return (NoteType)_NoteType; } set { _NoteType = (Int32)value; } }

        // Constructors

        // This is the one that is normally used to create a new note category - it initializes it with the DBInfo that is needed
        // to load and store to database.

        public NoteCategory(DBInfo dbinfo)
        {
            // Both constructors call init before assigning DBInfo, so the BaseRow table and object
            // names are set first.
            init();
            this.DBInfo = dbinfo;
        }

        // This is the constructor that is normally used to rerieve a row based on an id
        public NoteCategory(DBInfo dbinfo, Guid NoteCategoryID)
        {
            init();
            this.DBInfo = dbinfo;
            // If the ID is empty or not found, Load clears the fields and leaves NoteCategoryID at
            // Guid.Empty. Errors are logged, not thrown.
            Load(NoteCategoryID);
        }

        private void init()
        {
            TableName = "notecategories";
            ObjectName = "notecategory";
        }


        public bool Save()
        {
            // Passes true, so the write path calls NewRevision before changing the row.
            return SaveObject(true);
        }

        public bool Save(Revision rev) // Save with the option to sent entire revision (so it doesn't create a new one off the server)
        {
            // Passes false, so neither UpdateSaved nor InsertNew calls NewRevision.
            return SaveObject(false);
        }

        public bool SaveObject(bool AddRevision)
        {
            bool result = false;
            try
            {
                // The first save of a category with no ID gives it a new GUID, and the object
                // keeps that key.
                if (NoteCategoryID == Guid.Empty)
                {
                    NoteCategoryID = Guid.NewGuid();
                }

                bool RowExistsAlready = false;
                // Runs on its own connection, which is closed before UpdateSaved or InsertNew
                // opens another.
                string query = "SELECT notecategoryid FROM notecategories WHERE notecategoryid=@notecategoryid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@notecategoryid", this.NoteCategoryID);
                        using (System.Data.DataTable dt = new System.Data.DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    RowExistsAlready = true; // note category with given id was found, so do Updates with changes instead of Insert with all data
                                }
                            }
                        }
                    }
                    connection.Close();
                }
                // An existing ID leads to an UPDATE and an Update event. A new ID leads to an
                // INSERT and a Create event.
                if (RowExistsAlready)
                {
                    result = UpdateSaved(AddRevision);
                }
                else
                {
                    result = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from opening the connection through the write, is logged in full
                // and reported as false.
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;
        }


        public bool Load(Guid NoteCategoryIDToLoad)
        {
            bool result = false;
            try
            {
                // An empty ID runs no query, leaves result false and falls through to Clear.
                if (NoteCategoryIDToLoad != Guid.Empty)
                {
                    string query = "SELECT * FROM notecategories WHERE notecategoryid=@notecategoryid";
                    using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.Parameters.AddWithValue("@notecategoryid", NoteCategoryIDToLoad);
                            using (System.Data.DataTable dt = new System.Data.DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        System.Data.DataRow dr1 = dt.Rows[0];

                                        // Taken from the argument rather than the row, since the
                                        // query filtered on that value.
                                        this.NoteCategoryID = NoteCategoryIDToLoad;

                                        this.NoteCategoryName = dr1["notecategoryname"].ToString();
                                        this.SortOrder = (Int64)dr1["sortorder"];

                                        var deleted = (Int64)dr1["deleted"];
                                        this.Deleted = deleted != 0;

                                        var obsolete = (Int64)dr1["obsolete"];
                                        this.Obsolete = obsolete != 0;

                                        // The 64-bit column value is narrowed with
                                        // Convert.ToInt32, which throws OverflowException outside
                                        // the int range. The catch then returns false without
                                        // clearing the fields.
                                        this._NoteType = System.Convert.ToInt32((Int64)dr1["notetype"]);
                                        
                                        result = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
                if (result == false)
                {
                    // Clear empties the ID, so a later Save on this object makes a new GUID and
                    // inserts a new row.
                    Clear();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;
        }

        private bool UpdateSaved(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    // The revision is recorded before the UPDATE runs.
                    NewRevision();
                }

                // The key is not in the SET list. If NoteCategoryID is changed on a loaded object,
                // SaveObject's check finds no row under the new ID, so the save inserts a new row
                // instead of renaming the old one.
                string query = "UPDATE notecategories SET notecategoryname=@notecategoryname,notetype=@notetype,obsolete=@obsolete,sortorder=@sortorder,deleted=@deleted " +
                    " WHERE notecategoryid=@notecategoryid;";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@notecategoryname", this.NoteCategoryName);
                        cmd.Parameters.AddWithValue("@notetype", this._NoteType);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);

                        cmd.Parameters.AddWithValue("@notecategoryid", this.NoteCategoryID);
                        cmd.Parameters.AddWithValue("@obsolete", this.Obsolete);
                        Int64 deleted = 0;
                        if (this.Deleted == true) { deleted = 1; }
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // Reached only when ExecuteNonQuery did not throw. An UPDATE that matched no rows
                // still counts as success here.
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.NoteCategory_Changed(this.NoteCategoryID, CREventTypeVerb.Update);
                }
                result = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;
        }

        private bool InsertNew(bool AddRevision)
        {
            bool result = false;
            try
            {
                // Add new entry

                if (AddRevision)
                {
                    NewRevision();
                }
                // A plain INSERT, unlike the fast path's INSERT OR REPLACE. It relies on
                // SaveObject having found no row with this ID.
                string query = "INSERT INTO notecategories " +
                        "(notecategoryid,notecategoryname,notetype,deleted,obsolete,sortorder) " +
                        "VALUES " +
                        "(@notecategoryid,@notecategoryname,@notetype,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@notecategoryid", this.NoteCategoryID);

                        Int64 deleted = 0;
                        if (this.Deleted == true) { deleted = 1; }
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        cmd.Parameters.AddWithValue("@notecategoryname", this.NoteCategoryName);
                        cmd.Parameters.AddWithValue("@notetype", this._NoteType);

                        Int64 obsolete = 0;
                        if (this.Obsolete == true) { obsolete = 1; }
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);

                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.NoteCategory_Changed(this.NoteCategoryID, CREventTypeVerb.Create);
                }
                // Returns straight away on success, so result is only read on the exception path.
                return true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;
        }

        private void Clear()
        {
            // Deleted is left as it is. Delete sets it to true after calling Clear.
            NoteCategoryID = Guid.Empty;
            NoteCategoryName = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
            this._NoteType = 0;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        public bool Delete(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // Soft delete: the row stays with deleted=1, so Load still finds it and reports
                // Deleted as true.
                string query = "Update notecategories set deleted=1 WHERE notecategoryid=@notecategoryid";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@notecategoryid", this.NoteCategoryID);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // Captured before Clear empties it, so the Destroy event can still name the
                // category.
                Guid deletedNoteCategoryID = this.NoteCategoryID;
                Clear();

                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.NoteCategory_Changed(deletedNoteCategoryID, CREventTypeVerb.Destroy);
                }

                // Set after Clear, so the object ends with an empty ID and Deleted true. Saving it
                // again would insert a new row with a new GUID and deleted=1.
                Deleted = true;
                result = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;

        }

    }


    /// <summary>
    /// Holds note-category values as plain fields for bulk writes through an ICommandWrapper, which
    /// is cast to CommandWrapperSQLite and must carry a connection.
    /// </summary>
    public class NoteCategory_FastUpdate : IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "notecategories";
        public Guid UniqueRowID => this.NoteCategoryID;

        /// <summary>
        /// Compares table names only, with a logical string comparison, so any two note-category
        /// rows compare as equal. This groups rows by table without ordering them within it.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2) // Order the rows
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        public Guid NoteCategoryID = Guid.Empty;
        public string NoteCategoryName = "";
        public long SortOrder = DateTime.UtcNow.Ticks;
        public int NoteType = 0;
        public bool Obsolete = false;

        public bool Deleted = false;

        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite webcmd = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = webcmd.Cmd1;

            // When false, any earlier Cmd1 is disposed and a new command is built with the upsert
            // text and six named parameters. When true, the existing Cmd1 is reused and only
            // values change, so an earlier call must have built it for this table.
            if (ReuseCommand == false)
            {
                if (webcmd.Cmd1 == null)
                {
                    webcmd.Cmd1 = webcmd.Connection.CreateCommand();
                }
                else
                {
                    webcmd.Cmd1.Dispose();
                    webcmd.Cmd1 = webcmd.Connection.CreateCommand();
                }

                cmd = webcmd.Cmd1;

                cmd.Parameters.Clear();

                string query = "INSERT OR REPLACE INTO notecategories " +
                        "(notecategoryid,notecategoryname,notetype,deleted,obsolete,sortorder) " +
                        "VALUES " +
                        "(@notecategoryid,@notecategoryname,@notetype,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = query;

                SQLiteParameter pNoteCategoryID = cmd.CreateParameter();
                SQLiteParameter pNoteCategoryName = cmd.CreateParameter();
                SQLiteParameter pNoteType = cmd.CreateParameter();
                SQLiteParameter pDeleted = cmd.CreateParameter();
                SQLiteParameter pObsolete = cmd.CreateParameter();
                SQLiteParameter pSortOrder = cmd.CreateParameter();

                pNoteCategoryID.ParameterName = "@notecategoryid";
                pNoteCategoryName.ParameterName = "@notecategoryname";
                pNoteType.ParameterName = "@notetype";
                pDeleted.ParameterName = "@deleted";
                pObsolete.ParameterName = "@obsolete";
                pSortOrder.ParameterName = "@sortorder";

                
                cmd.Parameters.Add(pNoteCategoryID);
                cmd.Parameters.Add(pNoteCategoryName);
                cmd.Parameters.Add(pNoteType);
                cmd.Parameters.Add(pDeleted);
                cmd.Parameters.Add(pObsolete);
                cmd.Parameters.Add(pSortOrder);

            }

            // Values are set by position, so the indexes must follow the order in which the
            // parameters were added: ID, name, type, deleted, obsolete, sort order.
            cmd.Parameters[0].Value = this.NoteCategoryID;
            cmd.Parameters[1].Value = this.NoteCategoryName;
            cmd.Parameters[2].Value = this.NoteType;
            // Writes booleans as 1 or 0 for the integer columns.
            Int64 deleted = 0; if (this.Deleted == true) { deleted = 1; }
            cmd.Parameters[3].Value = deleted;

            Int64 obsolete = 0; if (this.Obsolete == true) { obsolete = 1; }
            cmd.Parameters[4].Value = obsolete;

            cmd.Parameters[5].Value = this.SortOrder;

            // Each call runs one statement on the wrapper's connection and neither opens nor
            // closes it.
            cmd.ExecuteNonQuery();
        }


    }


    /// <summary>
    /// Event payload for note-category changes. It carries only the ID, so a handler loads the
    /// category if it needs the values.
    /// </summary>
    public class NoteCategory_EventArgs : CR_EventArgs
    {
        // Note: when these values are populated, the database should already be up to date, except for the last saved date
        //       Info is passed just so that the UI can see how to update, if necessary.
        public Guid NoteCategoryID = Guid.Empty;
    }

}
