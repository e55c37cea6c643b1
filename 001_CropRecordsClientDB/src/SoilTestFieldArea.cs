/*
 * Maps one row of the soiltestfieldareas SQLite table to an object that loads, saves and
 * soft-deletes itself. Each database action opens its own connection inside a lock on the
 * DatabaseLocker type, so code taking that lock runs one call at a time. Save first queries for
 * the ID to choose between UPDATE and INSERT, may record a new revision, then raises a change
 * event through DBInfo.CREventSource when one is set. Flags are stored as 0 or 1 integers and read
 * back with any nonzero value meaning true.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class SoilTestFieldArea : BaseRow, ISoilTestFieldArea, ISoilTestFieldAreaProperties
    {
        /// <summary>
        /// Reports the field area ID as the row identity.
        /// </summary>
        public override Guid RowID()
        {
            return SoilTestFieldAreaID;
        }

        public bool Obsolete { get; set; }

        #region variabledeclarations
        public Guid SoilTestFieldAreaID { get; set;} = Guid.Empty;
        public string FieldArea { get; set;} = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so a row created later starts with a larger
        /// value; Clear resets it the same way.
        /// </summary>
        public long SortOrder { get; set;} = DateTime.UtcNow.Ticks;

        #endregion

         /// <summary>
         /// Used for JSON deserialization; sets the table and object names but loads nothing.
         /// </summary>
         [JsonConstructor]
        public SoilTestFieldArea(DBInfo dbinfo) {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row with the given ID. If the ID is Guid.Empty or no row matches, Load calls
        /// Clear and the ID afterwards reads Guid.Empty.
        /// </summary>
        public SoilTestFieldArea(DBInfo dbinfo, Guid SoilTestFieldAreaID) {
            init();
            DBInfo = dbinfo;
            Load(SoilTestFieldAreaID);
        }
        private void init()
        {
            TableName = "soiltestfieldareas";
            ObjectName = "soiltestfieldarea";
        }


        #region publicmethods
        /// <summary>
        /// Saves and records a new revision first, by passing AddRevision as true.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);

        }

        /// <summary>
        /// Saves without calling NewRevision, as used when applying a received sync revision.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Never throws: any exception is logged and turned into false. Example: a new object with
        /// ID Guid.Empty gets a fresh Guid, the lookup finds no row, and InsertNew runs. A loaded
        /// object finds its row, and UpdateSaved runs.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            var Result = false;
            try
            {
                // The ID is assigned before the lookup, so the existence check and the write that
                // follows both use the same ID.
                if (SoilTestFieldAreaID == Guid.Empty) { 
                    SoilTestFieldAreaID = Guid.NewGuid();
                }

                bool Exists = false;
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT soiltestfieldareaid FROM soiltestfieldareas WHERE soiltestfieldareaid=@soiltestfieldareaid";
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                                {
                                    adapter.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0) { Exists = true; }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
                if (Exists)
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
        /// Copies the first matching row into this object and returns true. An empty ID, no match
        /// or an exception returns false. The query does not filter on deleted, so soft-deleted
        /// rows still load.
        /// </summary>
        public bool Load(Guid SoilTestFieldAreaIDToLoad)
        {
            var Result = false;

            try
            {
                if (SoilTestFieldAreaIDToLoad != Guid.Empty)
                {
                    lock (typeof(DatabaseLocker))
                    {
                        string sql = "SELECT * FROM soiltestfieldareas WHERE soiltestfieldareaid=@soiltestfieldareaid";
                        using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                        {
                            connection.Open();
                            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                            {
                                command.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaIDToLoad);
                                using (DataTable dt = new DataTable())
                                {
                                    using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                                    {
                                        adapter.Fill(dt);

                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            DataRow dr = dt.Rows[0];
                                            this.SoilTestFieldAreaID = SoilTestFieldAreaIDToLoad;
                                            this.FieldArea = dr["fieldarea"].ToString();
                                            // sortorder, deleted and obsolete are cast to Int64; a
                                            // value of any other type throws, and the catch turns
                                            // that into a false result.
                                            this.SortOrder = (long)dr["sortorder"];

                                            long y = (long)dr["deleted"]; this.Deleted = (y == 0) ? false : true;
                                            long z = (long)dr["obsolete"]; this.Obsolete = (z == 0) ? false : true;
                                            Result = true; 
                                            // Marks the object as backed by a stored row.
                                            ExistsInDatabase = true;
                                        }

                                    }
                                }
                            }
                            connection.Close();
                        }
                    }
                }
                // On any miss the fields fall back to their defaults, including an empty ID.
                if (Result == false) 
                { 
                    Clear(); 
                }

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }

            return Result;
        }
        #endregion

        #region privatemethods
        /// <summary>
        /// The UPDATE writes fieldarea, sortorder, deleted and obsolete for the row with this ID.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            var Result = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                var sql = "UPDATE soiltestfieldareas SET fieldarea=@fieldarea,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete" +
                    "  WHERE soiltestfieldareaid=@soiltestfieldareaid;";


                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@fieldarea", this.FieldArea);
                            command.Parameters.AddWithValue("@sortorder", this.SortOrder);
                            command.Parameters.AddWithValue("@soiltestfieldareaid", this.SoilTestFieldAreaID);
                            // Flags are written as 0 or 1 to match how Load reads them back.
                            long y = (this.Deleted == false) ? 0 : 1; command.Parameters.AddWithValue("@deleted", y);
                            long z = (this.Obsolete == false) ? 0 : 1; command.Parameters.AddWithValue("@obsolete", z);
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                }
                ExistsInDatabase = true;

                // The Update event fires only after ExecuteNonQuery returns; an exception skips
                // it.
                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.SoilTestFieldArea_Changed(SoilTestFieldAreaID, CREventTypeVerb.Update); }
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
        /// Inserts all five columns and raises a Create event after the write. SaveObject has
        /// already assigned the ID, so it is not Guid.Empty here.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            var Result = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }


                var sql = "INSERT INTO soiltestfieldareas (soiltestfieldareaid,fieldarea,deleted,obsolete,sortorder) VALUES (@soiltestfieldareaid,@fieldarea,@deleted,@obsolete,@sortorder);";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@soiltestfieldareaid", this.SoilTestFieldAreaID);
                            long y = (this.Deleted == false) ? 0 : 1; command.Parameters.AddWithValue("@deleted", y);
                            command.Parameters.AddWithValue("@fieldarea", this.FieldArea);
                            long z = (this.Obsolete == false) ? 0 : 1; command.Parameters.AddWithValue("@obsolete", z);
                            command.Parameters.AddWithValue("@sortorder", this.SortOrder);
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                }

                ExistsInDatabase = true;

                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.SoilTestFieldArea_Changed(SoilTestFieldAreaID, CREventTypeVerb.Create); }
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
        /// Resets the fields to the same defaults as a fresh object, including a new tick-based
        /// SortOrder; Deleted is not changed here.
        /// </summary>
        private void Clear() {
            
            SoilTestFieldAreaID = Guid.Empty;
            FieldArea = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }
        #endregion
        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Sets deleted=1 in the table rather than removing the row, then clears this object and
        /// marks it Deleted.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            var Result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                string sql = "Update soiltestfieldareas set deleted=1 WHERE soiltestfieldareaid=@soiltestfieldareaid";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }

                }
                // The ID is captured before Clear empties it, so the Destroy event still names the
                // deleted row.
                var deletedID = SoilTestFieldAreaID;
                Clear();
                Deleted = true;
                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.SoilTestFieldArea_Changed(deletedID, CREventTypeVerb.Destroy); }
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
