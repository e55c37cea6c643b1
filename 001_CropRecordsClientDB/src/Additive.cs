/*
 * Maps one row of the additives table to an object and back through SQLite. The constructors set
 * the table and object names and can load a row by ID. Save and Delete write the object back.
 * SaveObject first checks whether the ID already has a row, then updates or inserts it, and can
 * record a revision through the base class first. Each database step opens its own connection
 * inside a lock on typeof(DatabaseLocker). AdditiveRate's methods take the same lock, so these
 * reads and writes run one at a time within the process.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class Additive : BaseRow, CropRecordsPCL.Models.IAdditive
    {
        /// <summary>
        /// Gives the base class this row's key. The key changes whenever AdditiveID does, including
        /// when SaveObject assigns a new one or ClearObject empties it.
        /// </summary>
        public override Guid RowID()
        {
            return AdditiveID;
        }

        /// <summary>
        /// Guid.Empty means the object has no row yet. SaveObject replaces it with a new Guid
        /// before any query runs.
        /// </summary>
        public Guid AdditiveID { get; set; } = Guid.Empty;
        public Guid HerbicideID { get; set; } = Guid.Empty;
        public Guid AdditiveHerbicideID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        /// <summary>
        /// Stored as an integer column: written as 1 or 0, and read back as true for any nonzero
        /// value.
        /// </summary>
        public Boolean AutoAdd { get; set; } = false;
        public long AdditiveGroup { get; set; } = 0;

        /// <summary>
        /// Creates an object with no ID. Nothing is read from the database until Load or SaveObject
        /// runs.
        /// </summary>
        public Additive(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// init must run before Load so the table and object names are set. If no row matches, Load
        /// leaves the object cleared but keeps AdditiveID, so a later Save inserts a row under that
        /// ID.
        /// </summary>
        public Additive(DBInfo dbinfo, Guid AdditiveID)
        {
            init();
            DBInfo = dbinfo;
            Load(AdditiveID);
        }

        private void init()
        {
            TableName = "additives";
            ObjectName = "additive";
        }

        /// <summary>
        /// Saves with a revision: SaveObject(true) makes UpdateSaved or InsertNew call NewRevision
        /// before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// The rev argument is not read. This overload saves through SaveObject(false), so
        /// NewRevision is not called.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        public void SaveObject(bool AddRevision)
        {
            // A new object gets its key here, so the existence check below runs against a real ID.
            if (AdditiveID == Guid.Empty)
                AdditiveID = Guid.NewGuid();

            bool ExistsInDB = false;

            // The existence check holds the lock only for itself. The lock is released before
            // UpdateSaved or InsertNew takes it again for the write.
            lock (typeof(DatabaseLocker))
            {
                String CheckCommandText = "Select additiveid From additives WHERE additiveid=@additiveid";

                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand CheckCommand = new SQLiteCommand(CheckCommandText, dbcon))
                {
                    dbcon.Open();
                    CheckCommand.Parameters.AddWithValue("@additiveid", AdditiveID);
                    using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(CheckCommand, TimingLogger))
                    {
                        DataTable table = new DataTable();
                        // The filled table only shows whether a row with this key exists; none of
                        // its column values are used.
                        adapter.Fill(table);
                        if (table != null && table.Rows.Count > 0)
                            ExistsInDB = true;
                    }
                    dbcon.Close();
                }
            }


            if (ExistsInDB)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);

        }

        public bool Load(Guid AdditiveIDToLoad)
        {
            bool Successful = false;

            // Guid.Empty skips the query and falls through to ClearObject, so every field ends at
            // its default.
            if (AdditiveIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String SelectCommandText = "SELECT * FROM additives WHERE additiveid=@additiveid";

                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand SelectCommand = new SQLiteCommand(SelectCommandText, dbcon))
                        {
                            SelectCommand.Parameters.AddWithValue("@additiveid", AdditiveIDToLoad);

                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(SelectCommand, TimingLogger))
                            {
                                DataTable table = new DataTable();
                                adapter.Fill(table);
                                if (table != null && table.Rows.Count > 0)
                                {
                                    DataRow r = table.Rows[0];
                                    AdditiveID = AdditiveIDToLoad;
                                    // These unboxing casts need each cell to come back as exactly
                                    // the stored type. A DBNull or differently typed value throws
                                    // InvalidCastException instead of loading a default.
                                    HerbicideID = (Guid)r["herbicideid"];
                                    AdditiveHerbicideID = (Guid)r["additiveherbicideid"];
                                    Description = r["description"].ToString();
                                    long autoadd = (long)r["autoadd"];
                                    // autoadd and deleted are integers in the table: 0 gives false
                                    // and any other value, such as 1, gives true.
                                    AutoAdd = autoadd != 0 ? true : false;
                                    AdditiveGroup = (long)r["additivegroup"];
                                    long deleted = (long)r["deleted"];
                                    Deleted = deleted != 0 ? true : false;

                                    Successful = true;

                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
            }

            // On failure the fields are reset and ExistsInDatabase becomes false, but the
            // requested ID is put back, so the object still refers to the row the caller asked
            // for.
            if (!Successful)
            {
                ClearObject();
                AdditiveID = AdditiveIDToLoad;
            }

            return Successful;
        }

        void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the UPDATE runs, while the properties already hold
            // the values about to be written.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // Every column except the key is overwritten from the current properties,
                // including deleted. Saving an object with Deleted true therefore keeps the row
                // marked deleted.
                String UpdateCommandText = "UPDATE additives SET herbicideid=@herbicideid,additiveherbicideid=@additiveherbicideid,description=@description,autoadd=@autoadd,additivegroup=@additivegroup,deleted=@deleted " +
                    " WHERE additiveid=@additiveid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand InsertCommand = new SQLiteCommand(UpdateCommandText, dbcon))
                    {
                        InsertCommand.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        InsertCommand.Parameters.AddWithValue("@additiveherbicideid", AdditiveHerbicideID);
                        InsertCommand.Parameters.AddWithValue("@description", Description);
                        long autoadd = AutoAdd ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@autoadd", autoadd);
                        InsertCommand.Parameters.AddWithValue("@additivegroup", AdditiveGroup);
                        InsertCommand.Parameters.AddWithValue("@additiveid", AdditiveID);
                        long deleted = Deleted ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", deleted);

                        InsertCommand.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true;
            }


        }

        void InsertNew(bool AddRevision)
        {
            // Same order as UpdateSaved: NewRevision first, then the INSERT.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                String InsertCommandText = "INSERT INTO additives (additiveid,herbicideid,additiveherbicideid,description,autoadd,additivegroup,deleted) VALUES (@additiveid,@herbicideid,@additiveherbicideid,@description,@autoadd,@additivegroup,@deleted);";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand InsertCommand = new SQLiteCommand(InsertCommandText, dbcon))
                    {
                        InsertCommand.Parameters.AddWithValue("@additiveid", AdditiveID);
                        InsertCommand.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        InsertCommand.Parameters.AddWithValue("@additiveherbicideid", AdditiveHerbicideID);
                        InsertCommand.Parameters.AddWithValue("@description", Description);
                        long autoadd = AutoAdd ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@autoadd", autoadd);
                        InsertCommand.Parameters.AddWithValue("@additivegroup", AdditiveGroup);
                        long deleted = Deleted ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", deleted);

                        InsertCommand.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                // After this, a second Save finds the key in the existence check and goes through
                // UpdateSaved.
                ExistsInDatabase = true;
            }


        }

        /// <summary>
        /// Resets every property to its initializer default and marks the object as not stored.
        /// Both Load (on failure) and Delete rely on it.
        /// </summary>
        private void ClearObject()
        {
            AdditiveID = Guid.Empty;
            HerbicideID = Guid.Empty;
            AdditiveHerbicideID = Guid.Empty;
            Description = "";
            AutoAdd = false;
            AdditiveGroup = 0;
            Deleted = false;
            ExistsInDatabase = false;
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1. NewDeletedRevision runs first,
        /// while AdditiveID still holds the key.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                String UpdateCommandText = "Update additives set deleted=1 WHERE additiveid=@additiveid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand UpdateCommand = new SQLiteCommand(UpdateCommandText, dbcon))
                {
                    dbcon.Open();
                    UpdateCommand.Parameters.AddWithValue("@additiveid", AdditiveID);
                    UpdateCommand.ExecuteNonQuery();
                    // ClearObject runs after the UPDATE has used the key. From here on AdditiveID
                    // is Guid.Empty.
                    ClearObject();
                    dbcon.Close();
                }
            }

            // ClearObject had reset Deleted to false. Setting it here leaves the object with empty
            // fields and Deleted true.
            Deleted = true;

        }
    }
}
