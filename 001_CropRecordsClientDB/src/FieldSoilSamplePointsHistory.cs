/*
 * Maps one row of the fieldsoilsamplepointshistories SQLite table to an object and writes it back.
 * Saving gives the row a new Guid if it has none, asks the database whether that ID is already
 * stored, and then updates or inserts it; the public Save paths differ only in whether NewRevision
 * runs first and which source screen is reported. Load fills the fields from a SELECT *, or clears
 * the object when no row matches, and Delete sets deleted=1 rather than removing the row. Each
 * database step runs under a lock on typeof(DatabaseLocker), and each write raises
 * FieldSoilSamplePointsHistory_Changed when DBInfo.CREventSource is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldSoilSamplePointsHistory : BaseRow, IFieldSoilSamplePointsHistory
    {
        #region "Properties"
        /// <summary>
        /// Guid.Empty marks an object with no identity yet; SaveObject replaces it with a new Guid
        /// on the first save, and Load resets it to Guid.Empty when no row is found.
        /// </summary>
        public Guid FieldSoilSamplePointsHistoryID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
        public string Operation { get; set; } = "";
        /// <summary>
        /// Stored as a long in timestampticks; the manager's query sorts on this column descending,
        /// so the largest value comes first in its list.
        /// </summary>
        public long TimeStampTicks { get; set; }

        /// <summary>
        /// The base class identifies this row by its history ID.
        /// </summary>
        public override Guid RowID() => FieldSoilSamplePointsHistoryID;

        /// <summary>
        /// Copies one row of a SELECT * on this table into the object, and is used by Load and by
        /// the manager when it builds a list. The direct casts require the three ID columns to come
        /// back as Guid and deleted and timestampticks as long; a DBNull or any other stored type
        /// throws InvalidCastException.
        /// </summary>
        internal void LoadFromDataRow(DataRow row)
        {
            this.FieldSoilSamplePointsHistoryID = (Guid)row["fieldsoilsamplepointshistoryid"];
            this.FieldID = (Guid)row["fieldid"];
            this.ContactID = (Guid)row["contactid"];
            this.Operation = row["operation"].ToString();
            // Any non-zero value, not only 1, reads as deleted.
            long tmpLong = (long)row["deleted"];
            Deleted = tmpLong != 0;
            this.TimeStampTicks = (long)row["timestampticks"];
            // The values came from the table, so the object now refers to a stored record.
            this.ExistsInDatabase = true;
        }
        #endregion

        #region "Constructors"
        /// <summary>
        /// Creates a FieldSoilSamplePointsHistory with the given database
        /// </summary>
        public FieldSoilSamplePointsHistory(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Creates a FieldSoilSamplePointsHistory with the given database
        /// </summary>
        public FieldSoilSamplePointsHistory(DBInfo dbinfo, Guid FieldSoilSamplePointsHistoryID)
        {
            init();
            DBInfo = dbinfo;

            // When no row matches, Load clears the object, so the ID passed to this constructor is
            // not kept.
            Load(FieldSoilSamplePointsHistoryID);
        }
        /// <summary>
        /// Sets the table and object names held by the base class; both constructors call it before
        /// anything else.
        /// </summary>
        private void init()
        {
            TableName = "fieldsoilsamplepointshistories";
            ObjectName = "fieldsoilsamplepointshistory";
        }
        #endregion

        #region "SaveLoad"

        /// <summary>
        /// Writes the row without calling NewRevision, and reports Guid.Empty as the source screen
        /// in the change event.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false, Guid.Empty);
        }
        /// <summary>
        /// Saves with a new revision and no source screen.
        /// </summary>
        public void Save()
        {
            Save(Guid.Empty);
        }

        /// <summary>
        /// Saves the FieldSoilSamplePointsHistory Object, updating it if it exists and inserting it otherwise
        /// </summary>
        public void Save(Guid sourceScreen)
        {
            SaveObject(true, sourceScreen);
        }

        /// <summary>
        /// Generates an ID on the first save, then checks for a stored row with that ID to choose
        /// between UpdateSaved and InsertNew. Example: a new object with an empty ID gets a fresh
        /// Guid, the SELECT returns zero rows, and InsertNew runs with a Create event; saving the
        /// same object again finds one row and raises Update.
        /// </summary>
        private void SaveObject(bool AddRevision, Guid sourceScreen)
        {
            if (FieldSoilSamplePointsHistoryID == Guid.Empty)
            {
                FieldSoilSamplePointsHistoryID = Guid.NewGuid();
            }
            bool Exists = false;
            // Locking on the DatabaseLocker type serializes this block with every other block that
            // locks the same type, including each read and write in this class.
            lock (typeof(DatabaseLocker))
            {
                string SQL = "SELECT fieldsoilsamplepointshistoryid FROM fieldsoilsamplepointshistories WHERE fieldsoilsamplepointshistoryid=@fieldsoilsamplepointshistoryid";
                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand GetCommand = new SQLiteCommand(SQL, Connection))
                {
                    Connection.Open();
                    GetCommand.Parameters.AddWithValue("@fieldsoilsamplepointshistoryid", FieldSoilSamplePointsHistoryID);
                    using (SRSQLiteDataAdapter GetAdapter = new SRSQLiteDataAdapter(GetCommand, TimingLogger))
                    {
                        var GetData = new DataTable();
                        GetAdapter.Fill(GetData);
                        if (GetData != null)
                        {
                            // Only whether a row comes back matters; its contents are not read.
                            if (GetData.Rows.Count > 0)
                            {
                                Exists = true;
                            }
                        }
                    }
                    Connection.Close();
                }
            }

            if (Exists)
            {
                UpdateSaved(AddRevision, sourceScreen);
            }
            else
            {
                InsertNew(AddRevision, sourceScreen);
            }
        }

        /// <summary>
        /// Loads the specified FieldSoilSamplePointsHistory
        /// </summary>
        public bool Load(Guid FieldSoilSamplePointsHistoryIDToLoad)
        {
            bool TestExists = false;
            // An empty ID skips the query and falls through to ClearObject, so the method returns
            // false.
            if (FieldSoilSamplePointsHistoryIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string SQL1 = "SELECT * FROM fieldsoilsamplepointshistories WHERE fieldsoilsamplepointshistoryid=@fieldsoilsamplepointshistoryid";
                    using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        Connection.Open();
                        using (SQLiteCommand GetTestCommand = new SQLiteCommand(SQL1, Connection))
                        {
                            GetTestCommand.Parameters.AddWithValue("@fieldsoilsamplepointshistoryid", FieldSoilSamplePointsHistoryIDToLoad);
                            using (SRSQLiteDataAdapter GetTestAdapter = new SRSQLiteDataAdapter(GetTestCommand, TimingLogger))
                            {
                                var GetTestData = new DataTable();
                                GetTestAdapter.Fill(GetTestData);
                                if (GetTestData != null)
                                {
                                    if (GetTestData.Rows.Count > 0)
                                    {
                                        // The ID is the lookup key, and only the first returned
                                        // row is loaded.
                                        DataRow dr = GetTestData.Rows[0];
                                        LoadFromDataRow(dr);
                                        TestExists = true;
                                    }
                                }
                            }
                        }
                        Connection.Close();
                    }
                }
            }

            // On a miss the object is reset, so a failed Load never leaves values from an earlier
            // row behind.
            if (!TestExists)
            {
                ClearObject();
            }

            return TestExists;
        }

        /// <summary>
        /// Updates the FieldSoilSamplePointsHistory in the local database
        /// </summary>
        private void UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            // The revision is recorded before the row is written.
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string SQL = "UPDATE fieldsoilsamplepointshistories SET fieldid=@fieldid,contactid=@contactid,operation=@operation,timestampticks=@timestampticks,deleted=@deleted " +
                    " WHERE fieldsoilsamplepointshistoryid=@fieldsoilsamplepointshistoryid;";
                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    Connection.Open();
                    using (SQLiteCommand InsertCommand = new SQLiteCommand(SQL, Connection))
                    {
                        InsertCommand.Parameters.AddWithValue("@fieldsoilsamplepointshistoryid", FieldSoilSamplePointsHistoryID);
                        InsertCommand.Parameters.AddWithValue("@fieldid", FieldID);
                        InsertCommand.Parameters.AddWithValue("@contactid", ContactID);
                        InsertCommand.Parameters.AddWithValue("@operation", Operation);
                        InsertCommand.Parameters.AddWithValue("@timestampticks", TimeStampTicks);
                        // Stored as 1 or 0, the form LoadFromDataRow reads back from the deleted
                        // column.
                        long tmpDeleted = Deleted == true ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", tmpDeleted);
                        InsertCommand.ExecuteNonQuery();
                    }
                    Connection.Close();
                }
                // Reached only after ExecuteNonQuery returns; an exception from the write skips
                // this flag and the event.
                ExistsInDatabase = true;
                // The event is optional; with no event source the change is not announced.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldSoilSamplePointsHistory_Changed(FieldSoilSamplePointsHistoryID, FieldID, sourceScreen, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Inserts a new FieldSoilSamplePointsHistory in the local database
        /// </summary>
        private void InsertNew(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string SQL = "INSERT INTO fieldsoilsamplepointshistories (fieldsoilsamplepointshistoryid,fieldid,contactid,operation,timestampticks,deleted) " +
                    "VALUES (@fieldsoilsamplepointshistoryid,@fieldid,@contactid,@operation,@timestampticks,@deleted);";
                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    Connection.Open();
                    using (SQLiteCommand InsertCommand = new SQLiteCommand(SQL, Connection))
                    {
                        InsertCommand.Parameters.AddWithValue("@fieldsoilsamplepointshistoryid", FieldSoilSamplePointsHistoryID);
                        InsertCommand.Parameters.AddWithValue("@fieldid", FieldID);
                        InsertCommand.Parameters.AddWithValue("@contactid", ContactID);
                        InsertCommand.Parameters.AddWithValue("@operation", Operation);
                        InsertCommand.Parameters.AddWithValue("@timestampticks", TimeStampTicks);
                        long tmpDeleted = Deleted == true ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", tmpDeleted);
                        InsertCommand.ExecuteNonQuery();
                    }
                    Connection.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Reported as Create, where UpdateSaved reports Update, so listeners can tell
                    // a new row from a changed one.
                    DBInfo.CREventSource.FieldSoilSamplePointsHistory_Changed(FieldSoilSamplePointsHistoryID, FieldID, sourceScreen, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Empties the FieldSoilSamplePointsHistory Object
        /// </summary>
        private void ClearObject()
        {
            // Resets every field to its default and marks the object as not stored; Load uses it
            // after a miss and Delete after marking the row.
            FieldSoilSamplePointsHistoryID = Guid.Empty;
            FieldID = Guid.Empty;
            ContactID = Guid.Empty;
            Operation = "";
            TimeStampTicks = 0;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Deletes the current FieldSoilSamplePointsHistory
        /// </summary>
        public void Delete()
        {
            // Deletes with a deleted revision and no source screen.
            Delete(true);
        }

        /// <summary>
        /// Deletes the current FieldSoilSamplePointsHistory
        /// </summary>
        public void Delete(Guid SourceScreen)
        {
            Delete(true, Guid.Empty);
        }

        /// <summary>
        /// Passing false deletes without recording a deleted revision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            Delete(AddRevision, Guid.Empty);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and queries such as the
        /// manager's skip it with deleted=0. The in-memory object is cleared afterwards.
        /// </summary>
        public void Delete(bool AddRevision, Guid sourceScreen)
        {
            if (AddRevision)
            {
                // The deleted revision is recorded while the object still holds its ID, before
                // ClearObject empties it.
                NewDeletedRevision();
            }
            // Both IDs are copied first because ClearObject empties them, and the Destroy event
            // still needs them.
            Guid tmpFileID = FieldSoilSamplePointsHistoryID;
            Guid tmpFieldID = FieldID;
            lock (typeof(DatabaseLocker))
            {
                string SQL = "Update fieldsoilsamplepointshistories set deleted=1 WHERE fieldsoilsamplepointshistoryid=@fieldsoilsamplepointshistoryid";
                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand DeleteCommand = new SQLiteCommand(SQL, Connection))
                {
                    Connection.Open();
                    DeleteCommand.Parameters.AddWithValue("@fieldsoilsamplepointshistoryid", FieldSoilSamplePointsHistoryID);
                    DeleteCommand.ExecuteNonQuery();
                    ClearObject();
                    Connection.Close();
                }
            }
            // Set after ClearObject, which resets Deleted to false, so the emptied object still
            // reports that it was deleted.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FieldSoilSamplePointsHistory_Changed(tmpFileID, tmpFieldID, sourceScreen, CREventTypeVerb.Destroy);
            }
        }


        #endregion
    }
}
