/*
 * Maps one row of the fieldregions SQLite table to a FieldRegion object that loads, inserts,
 * updates and soft-deletes itself. It also defines a field-only FastUpdate twin for batched sync
 * writes and an event-args type. Every database step opens its own connection under a lock on the
 * DatabaseLocker type, so calls from different instances in one process run one at a time. Save
 * checks whether the row exists and then routes to an update or an insert. Either can be preceded
 * by a revision record and followed by a FieldRegion_Changed event when DBInfo has an event
 * source.
 */
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldRegion;
using System;
using System.Data;

namespace CropRecordsClientDB
{
    /// <summary>
    /// DBInfo must be set before any load or save, because every query takes its connection string
    /// from it; both constructors set it.
    /// </summary>
    public class FieldRegion : BaseRow, IComparable<FieldRegion>, IFieldRegion, IFieldRegionProperties
    {
        #region Implementation of BaseRow
        public override Guid RowID()
        {
            return FieldRegionID;
        }
        #endregion

        #region Public Fields
        public Field Field
        {
            // Each read builds a new Field from DBInfo and the current FieldID, so a changed
            // FieldID shows on the next read and repeated reads repeat that construction.
            get { return new Field(DBInfo, FieldID); }
            set
            {
                // Assigning null leaves FieldID unchanged rather than clearing it.
                if (value != null)
                    FieldID = value.FieldID;
            }
        }
        /// <summary>
        /// Guid.Empty marks an object that has no ID yet; SaveObject replaces it with a new Guid on
        /// first save.
        /// </summary>
        public Guid FieldRegionID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        public string FieldRegionType { get; set; } = "";
        public string Shape { get; set; } = "";
        public string ShapeFormat { get; set; } = "";
        /// <summary>
        /// Defaults to false, so a region built with the plain constructor is live until the
        /// caller sets it otherwise.
        /// </summary>
        public bool Obsolete { get; set; } = false;
        #endregion

        #region Standard COsntructors	
        /// <summary>
        /// A Constructor that does not automatically set the object's properties based on an ID. 
        /// </summary>
        public FieldRegion(DBInfo dbinfo)
        {
            // init runs first so the table and object names are in place before the object is
            // used.
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// A Constructor that does automatically sets the object's properties based on the FieldRegionID supplied
        /// </summary>
        /// <param name="FieldRegionID">Unique identifier of object to load</param>
        public FieldRegion(DBInfo dbinfo, Guid FieldRegionID)
        {
            init();
            DBInfo = dbinfo;
            // Load runs after DBInfo is set because it needs the connection string; if no row
            // matches, the object is cleared but keeps the requested ID.
            Load(FieldRegionID);
        }
        /// <summary>
        /// Sets the table and object names held on the base row; both constructors call it.
        /// </summary>
        private void init()
        {
            TableName = "fieldregions";
            ObjectName = "fieldregion";
        }
        #endregion

        #region Standard Public functions

        /// <summary>
        /// Loads the current object from database, based on the provided FieldRegionIDToLoad, and sets all properties accordingly.
        /// note: This method occurs synchronously
        /// </summary>
        /// <param name="FieldRegionIDToLoad">The ID to load</param>
        public bool Load(Guid FieldRegionIDToLoad)
        {
            bool ReturnVal = false;

            // An empty ID skips the query entirely and falls through to the cleared state below.
            if (FieldRegionIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string SelectSQL = "SELECT * FROM fieldregions WHERE fieldregionid=@fieldregionid";
                    using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var SelectCommand = new System.Data.SQLite.SQLiteCommand(SelectSQL, conn))
                        {
                            SelectCommand.Parameters.AddWithValue("@fieldregionid", FieldRegionIDToLoad);
                            using (var SelectAdapter = new SRSQLiteDataAdapter(SelectCommand, TimingLogger))
                            {
                                var SelectTable = new DataTable();
                                SelectAdapter.Fill(SelectTable);
                                // Only the first matching row is used.
                                if ((SelectTable != null) && (SelectTable.Rows.Count > 0))
                                {
                                    var SelectRow = SelectTable.Rows[0];
                                    // The ID is set before LoadFromDataRow, which also reads it
                                    // back from the row.
                                    FieldRegionID = FieldRegionIDToLoad;
                                    LoadFromDataRow(SelectRow);
                                    ReturnVal = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // On a miss the object is reset to defaults but keeps the requested ID, so a later
            // Save inserts a row under that ID. Example: Load(X) for an unknown X returns false
            // with FieldRegionID equal to X and every text property empty.
            if (!ReturnVal)
            {
                ClearObject();
                FieldRegionID = FieldRegionIDToLoad;
            }
            return ReturnVal;
        }
        /// <summary>
        /// Loads the current object from database into this object
        /// </summary>
        /// <param name="dr1">The Data Row from the database of this type of object</param>
        public void LoadFromDataRow(DataRow dr1)
        {
            // The Guid is parsed from the column's string form; a value that is not a valid Guid
            // throws FormatException.
            FieldRegionID = new Guid(dr1["fieldregionid"].ToString());
            FieldID = new Guid(dr1["fieldid"].ToString());
            Description = dr1["description"].ToString();
            FieldRegionType = dr1["fieldregiontype"].ToString();
            Shape = dr1["shape"].ToString();
            ShapeFormat = dr1["shapeformat"].ToString();
            // SQLite hands integer columns back as Int64, hence the cast to long; any nonzero
            // value reads as true. A NULL column throws here, since DBNull cannot be cast to long.
            long nObsolete = (long)dr1["obsolete"];
            Obsolete = nObsolete != 0L;
            long nDeleted = (long)dr1["deleted"];
            Deleted = nDeleted != 0L;
            // Marks the object as persisted, whether it was reached through Load or a caller's own
            // query.
            ExistsInDatabase = true;
        }
        /// <summary>
        /// Reloads the current object from database, based on the provided FieldRegionID, and sets all properties accordingly.
        /// note: This method occurs synchronously
        /// </summary>
        public bool Reload()
        {
            // Uses the current FieldRegionID, so with an empty ID the object is cleared and false
            // is returned.
            return Load(FieldRegionID);
        }

        /// <summary>
        /// Resets every mapped column to the same values the property initialisers give;
        /// ExistsInDatabase is left as it was.
        /// </summary>
        private void ClearObject()
        {
            FieldRegionID = Guid.Empty;
            FieldID = Guid.Empty;
            Description = "";
            FieldRegionType = "";
            Shape = "";
            ShapeFormat = "";
            // Cleared state mirrors the property defaults, including Obsolete = false.
            Obsolete = false;
            Deleted = false;
        }

        public void Save(Revision revision)
        {
            // Passes AddRevision false, so no new revision is created; the sync factory calls this
            // after building its own revision for the incoming change.
            SaveObject(false, Guid.Empty);
        }

        /// <summary>
        /// Adds a revision record
        /// </summary>
        /// <returns>true, if object was saved successfully to database</returns>
		public bool Save()
        {
            // Returns SaveObject's result, which is true whenever it completes.
            return SaveObject(true, Guid.Empty);
        }
        public void Save(Guid sourceScreen)
        {
            // sourceScreen is passed through to the change event.
            SaveObject(true, sourceScreen);
        }

        private bool SaveObject(bool AddRevision, Guid sourceScreen)
        {
            // A new object gets its ID here, before the existence check, so the written row and
            // the event both carry it.
            if (FieldRegionID == Guid.Empty)
                FieldRegionID = Guid.NewGuid();
            bool recordExists = false;
            lock (typeof(DatabaseLocker))
            {
                // The existence check filters by ID only, so soft-deleted rows still count and
                // saving a deleted region updates it in place.
                string SelectSQL = "Select fieldregionid From fieldregions WHERE fieldregionid = @fieldregionid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var SelectCommand = new System.Data.SQLite.SQLiteCommand(SelectSQL, conn))
                    {
                        conn.Open();
                        SelectCommand.Parameters.AddWithValue("@fieldregionid", FieldRegionID);
                        using (var SelectAdapter = new SRSQLiteDataAdapter(SelectCommand, TimingLogger))
                        {
                            var SelectTable = new DataTable();
                            SelectAdapter.Fill(SelectTable);
                            if ((SelectTable != null) && (SelectTable.Rows.Count > 0))
                            {
                                recordExists = true;

                            }
                        }
                    }
                    conn.Close();
                }
            }
            if (recordExists)
                UpdateSaved(AddRevision, sourceScreen);
            else
                InsertNew(AddRevision, sourceScreen);
            // There is no false return path; failures in the query or the write surface as
            // exceptions.
            return true;
        }

        private void UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            // The revision is recorded before the row is written.
            if (AddRevision)
                NewRevision();

            DateTime ModTime = DateTime.Now.ToUniversalTime();

            lock (typeof(DatabaseLocker))
            {
                // Every column except the ID is rewritten, so a property left at its default
                // overwrites the stored value.
                string UpdateSQL = "UPDATE fieldregions SET fieldid=@fieldid,description=@description,fieldregiontype=@fieldregiontype,shape=@shape,shapeformat=@shapeformat,obsolete=@obsolete,deleted=@deleted WHERE fieldregionid=@fieldregionid;";

                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var UpdateCommand = new System.Data.SQLite.SQLiteCommand(UpdateSQL, conn))
                    {
                        UpdateCommand.Parameters.AddWithValue("@fieldid", FieldID);
                        UpdateCommand.Parameters.AddWithValue("@description", Description);
                        UpdateCommand.Parameters.AddWithValue("@fieldregiontype", FieldRegionType);
                        UpdateCommand.Parameters.AddWithValue("@shape", Shape);
                        UpdateCommand.Parameters.AddWithValue("@shapeformat", ShapeFormat);
                        // Booleans are stored as 0 or 1 integers, which is how LoadFromDataRow
                        // reads them back.
                        long lObsolete = Obsolete ? 1 : 0;
                        UpdateCommand.Parameters.AddWithValue("@obsolete", lObsolete);
                        long lDeleted = Deleted ? 1 : 0;
                        UpdateCommand.Parameters.AddWithValue("@deleted", lDeleted);
                        UpdateCommand.Parameters.AddWithValue("@fieldregionid", FieldRegionID);
                        UpdateCommand.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                // The Update event is raised only when DBInfo has an event source, and while the
                // lock is still held.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldRegion_Changed(FieldRegionID, FieldID, CREventTypeVerb.Update, sourceScreen);
                }
            }
        }

        private void InsertNew(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // Every column is written, including deleted, so a region can be created already
                // marked deleted.
                string InsertSQL = "INSERT INTO fieldregions (fieldregionid,deleted,fieldid,description,fieldregiontype,shape,shapeformat,obsolete) VALUES (@fieldregionid,@deleted,@fieldid,@description,@fieldregiontype,@shape,@shapeformat,@obsolete);";

                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var InsertCommand = new System.Data.SQLite.SQLiteCommand(InsertSQL, conn))
                    {
                        InsertCommand.Parameters.AddWithValue("@fieldregionid", FieldRegionID);
                        long lDeleted = Deleted ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", lDeleted);
                        InsertCommand.Parameters.AddWithValue("@fieldid", FieldID);
                        InsertCommand.Parameters.AddWithValue("@description", Description);
                        InsertCommand.Parameters.AddWithValue("@fieldregiontype", FieldRegionType);
                        InsertCommand.Parameters.AddWithValue("@shape", Shape);
                        InsertCommand.Parameters.AddWithValue("@shapeformat", ShapeFormat);
                        long lObsolete = (Obsolete ? 1 : 0);
                        InsertCommand.Parameters.AddWithValue("@obsolete", lObsolete);
                        InsertCommand.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Same event as the update path, but with the Create verb.
                    DBInfo.CREventSource.FieldRegion_Changed(FieldRegionID, FieldID, CREventTypeVerb.Create, sourceScreen);
                }
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Marks current object as deleted (deleted=1)
        /// </summary>
        public void Delete(Guid sourceScreen)
        {
            // Shorthand that always records a deleted revision first.
            Delete(true, sourceScreen);
        }


        /// <summary>
        /// Marks current object as deleted (deleted=1)
        /// </summary>
        public void Delete(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
                NewDeletedRevision();

            // The IDs are copied before the update because ClearObject below wipes them, and the
            // Destroy event needs the original values.
            Guid fieldid = FieldID;
            Guid fieldregionid = FieldRegionID;
            lock (typeof(DatabaseLocker))
            {
                // Soft delete: the row stays in the table with its deleted flag set, so Load can
                // still find it.
                string DeleteSQL = "Update fieldregions set deleted = 1 WHERE fieldregionid=@fieldregionid";

                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var DeleteCommand = new System.Data.SQLite.SQLiteCommand(DeleteSQL, conn))
                    {
                        conn.Open();
                        DeleteCommand.Parameters.AddWithValue("@fieldregionid", FieldRegionID);
                        DeleteCommand.ExecuteNonQuery();

                        // After clearing, the in-memory object has empty IDs and text; only
                        // Deleted is set back to true below.
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FieldRegion_Changed(fieldregionid, fieldid, CREventTypeVerb.Destroy, sourceScreen);
            }
        }

        #endregion
        /// <summary>
        /// Orders regions by their parent fields through Field.CompareTo. Each call builds two
        /// Field objects, and a null argument throws NullReferenceException.
        /// </summary>
        public int CompareTo(FieldRegion fieldRegion2)
        {
            Field f1 = Field;
            Field f2 = fieldRegion2.Field;
            return f1.CompareTo(f2);
        }
    }


    /// <summary>
    /// Provides a class that acts as a container that holds information about a particular FieldRegion object.
    /// This container can then be tranferred and stored as a 'fast' record to be linked to another container.
    /// This container itself is combined with revision records and used to update records using LAN connection.
    /// </summary> 	
    public class FieldRegion_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FieldRegionID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public string Description = "";
        public string FieldRegionType = "";
        public string Shape = "";
        public string ShapeFormat = "";
        /// <summary>
        /// Defaults to true; the fast ProcessRevision path sets it from the received object before
        /// queuing.
        /// </summary>
        public bool Obsolete = true;
        public bool Deleted = false;


        public FieldRegion_FastUpdate()
        { }

        /// <summary>
        /// CompareTo sorts on this name, and the fast factory passes it to ToDatabaseRevisionFast.
        /// </summary>
        public string TableName { get; set; } = "fieldregions";
        public Guid UniqueRowID => FieldRegionID;

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and a fresh parameterised command
        /// is built on the wrapper's connection. With true, Cmd1 must already hold that command
        /// from an earlier call, and only the values are rebound.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any wrapper that is not a
            // CommandWrapperSQLite.
            var CommandWrapper = (CommandWrapperSQLite)commandWrapper;
            var cmd = CommandWrapper.Cmd1;
            if (!ReuseCommand)
            {
                if (CommandWrapper.Cmd1 == null)
                {
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }
                else
                {
                    CommandWrapper.Cmd1.Dispose();
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }
                cmd = CommandWrapper.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE makes a record that clashes with a unique constraint overwrite
                // the row instead of failing.
                string InsertSQL = "INSERT OR REPLACE INTO fieldregions (fieldregionid,deleted,fieldid,description,fieldregiontype,shape,shapeformat,obsolete) VALUES (@fieldregionid,@deleted,@fieldid,@description,@fieldregiontype,@shape,@shapeformat,@obsolete);";
                cmd.CommandText = InsertSQL;

                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();
                var param6 = cmd.CreateParameter();
                var param7 = cmd.CreateParameter();
                var param8 = cmd.CreateParameter();
                param1.ParameterName = "@fieldregionid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@fieldid";
                param4.ParameterName = "@description";
                param5.ParameterName = "@fieldregiontype";
                param6.ParameterName = "@shape";
                param7.ParameterName = "@shapeformat";
                param8.ParameterName = "@obsolete";

                // Parameters are added in a fixed order because the value step below addresses
                // them by index, 0 to 7.
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
                cmd.Parameters.Add(param7);
                cmd.Parameters.Add(param8);
            }

            // Index order mirrors the Add calls: 0 id, 1 deleted, 2 fieldid, 3 description, 4
            // type, 5 shape, 6 format, 7 obsolete. Deleted is bound as 0 or 1, while Obsolete is
            // bound as the bool itself.
            cmd.Parameters[0].Value = FieldRegionID; long lDeleted = Deleted ? 1 : 0; cmd.Parameters[1].Value = lDeleted; cmd.Parameters[2].Value = FieldID; cmd.Parameters[3].Value = Description; cmd.Parameters[4].Value = FieldRegionType; cmd.Parameters[5].Value = Shape; cmd.Parameters[6].Value = ShapeFormat; cmd.Parameters[7].Value = Obsolete;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only by table name with a logical string comparer, so sorting a batch of fast
        /// updates puts rows of the same table next to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return (CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName));
        }
    }

    /// <summary>
    /// Event payload for field-region changes, carrying the region's ID and its field's ID.
    /// </summary>
    public class FieldRegion_EventArgs : CR_EventArgs
    {
        public Guid FieldRegionID = Guid.Empty;
        public Guid FieldID = Guid.Empty;

        public FieldRegion_EventArgs()
        { }
    }
}
