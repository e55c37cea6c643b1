/*
 * Persists herbicide groups in a local SQLite table in two ways. HerbicideGroup loads one row by
 * ID in its constructor. To save, it first queries whether the ID exists, then updates or inserts,
 * records a revision when asked, and raises Update or Create through DBInfo.CREventSource;
 * deleting only flags the row and raises Destroy. HerbicideGroup_FastUpdate writes the same four
 * columns with INSERT OR REPLACE, using a command kept on a caller-supplied wrapper, and creates
 * no revision and raises no event. Each database step of HerbicideGroup opens its own connection
 * inside a lock on the DatabaseLocker type.
 */
using System;
using System.Data;
using CropRecordsClientDB;
using NLog;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// An instance stays bound to the DBInfo it was built with. Its ID, name, sort order and
    /// Deleted flag mirror the columns of one herbicidegroups row.
    /// </summary>
    public class HerbicideGroup : BaseRow, IHerbicideGroup
    {
        /// <summary>
        /// Supplies the row identity to BaseRow. It stays Guid.Empty until a load succeeds or
        /// SaveObject assigns a new ID.
        /// </summary>
        override public Guid RowID() { return HerbicideGroupID; }

        public Guid HerbicideGroupID { get; set; } = System.Guid.Empty;
        public string HerbicideGroupName { get; set; } = "";

        /// <summary>
        /// Defaults to the current UTC tick count, so a group created later starts with a larger
        /// value than one created earlier. MoveUp and MoveDown reorder groups by swapping these
        /// values.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.UtcNow.Ticks;


        public HerbicideGroup(DBInfo dbinfo)
        {
            init();

            this.DBInfo = dbinfo;

        }

        /// <summary>
        /// Loads the row with the given ID. If the ID is Guid.Empty or no row matches, the object
        /// is left cleared with an empty ID, so a caller that needs the ID must set it again
        /// afterwards, as HerbicideGroup_Sync and the V1 factory do.
        /// </summary>
        public HerbicideGroup(DBInfo dbinfo, Guid cropHealthID)
        {
            init();

            this.DBInfo = dbinfo;

           Load(cropHealthID);

        }

        /// <summary>
        /// Sets the inherited table and object names; both constructors run this before DBInfo is
        /// assigned and before any load.
        /// </summary>
        private void init()
        {
            TableName = "herbicidegroups";
            ObjectName = "herbicidegroup";

        }
       
        /// <summary>
        /// Copies the first matching row into the properties and marks the object as existing in
        /// the database. It returns false and clears the object when the ID is Guid.Empty or no row
        /// matches. Exceptions from the query or the casts are not caught here and pass to the
        /// constructor's caller.
        /// </summary>
        private Boolean Load(Guid herbicidegroupID)
        {
            Boolean result = false;
            if (herbicidegroupID != System.Guid.Empty)
            {

                // Locking the DatabaseLocker type object serialises this read with every other
                // block that locks the same object within the process.
                lock (typeof(DatabaseLocker))
                {

                    String sqlstatement = "SELECT * FROM herbicidegroups WHERE herbicidegroupid=@herbicidegroupid";


                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sqlstatement, connection))
                        {
                            command.Parameters.AddWithValue("@herbicidegroupid", herbicidegroupID);

                            using (SRSQLiteDataAdapter sqdata = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sqdata.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    DataRow rw = dt.Rows[0];
                                    {
                                        HerbicideGroupID = herbicidegroupID;
                                        HerbicideGroupName = rw["herbicidegroupname"].ToString();
                                        // Both this cast and the sortorder cast need the column to
                                        // hold an integer; a NULL or text value throws
                                        // InvalidCastException. Any nonzero deleted value reads as
                                        // true.
                                        Int64 lDeleted = (Int64)rw["deleted"];
                                        Deleted = (lDeleted == 0) ? false : true;

                                        SortOrder = (Int64)rw["sortorder"];

                                        result = true;
                                        ExistsInDatabase = true;
                                    }

                                }
                            }

                        }

                        connection.Close();

                    }
                }
            }
            if (!result)
            {
                ClearObject();
            }
            return result;
        }
        /// <summary>
        /// Gives the object a new sort order from the current UTC ticks, the same default a new
        /// instance gets.
        /// </summary>
        private void ClearObject()
        {
            HerbicideGroupID = System.Guid.Empty;
            HerbicideGroupName = "";
            SortOrder = DateTime.UtcNow.Ticks;
        }
        /// <summary>
        /// Records a new revision through NewRevision before the write. Returns false if any step
        /// threw.
        /// </summary>
        public bool Save()
        {

            return SaveObject(true);

        }
        /// <summary>
        /// Writes without calling NewRevision. The V1 sync factory uses this overload after it has
        /// built its own revision with ToDatabaseRevision.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Chooses UPDATE or INSERT by whether a row with this ID exists, whatever its deleted
        /// flag. Exceptions from the existence check are caught and logged here, and UpdateSaved
        /// and InsertNew catch their own, so a false result means some step failed.
        /// </summary>
        public Boolean SaveObject(Boolean AddRevision)
        {

            Boolean result = false;
            try
            {


                // A new object gets its ID here, so after the first Save the instance keeps the
                // generated ID for later saves and deletes.
                if (HerbicideGroupID == System.Guid.Empty)
                {
                    HerbicideGroupID = Guid.NewGuid();


                }

                Boolean isUpdate = false;

                lock (typeof(DatabaseLocker))
                {
                    String sqlstatement = "Select herbicidegroupid From herbicidegroups WHERE herbicidegroupid=@herbicidegroupid";

                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(sqlstatement, connection))
                        {
                            connection.Open();

                            command.Parameters.AddWithValue("@herbicidegroupid", HerbicideGroupID);

                            using (SRSQLiteDataAdapter sqdata = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sqdata.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    isUpdate = true;
                                }
                            }
                        }
                       
                        connection.Close();


                    }
                }
                if (isUpdate)
                    result = UpdateSaved(AddRevision);
                else
                    result = InsertNew(AddRevision);




            }
            catch (Exception ex)
            {

                NLog.Logger logger = LogManager.GetCurrentClassLogger();
                logger.Error(ex.ToString());
                result = false;

            }

            return result;
        }

        /// <summary>
        /// Overwrites the name, deleted flag and sort order of the existing row. When asked, the
        /// revision is created before the UPDATE. The Update event is raised, while the lock is
        /// still held, only when DBInfo has an event source.
        /// </summary>
        private Boolean UpdateSaved(Boolean AddRevision)
        {

            Boolean result = false;
            try
            {
                if (AddRevision)
                    NewRevision();

                lock (typeof(DatabaseLocker))
                {
                    String sqlstatement = "UPDATE herbicidegroups SET herbicidegroupname=@herbicidegroupname,deleted=@deleted,sortorder=@sortorder " +
                        " WHERE herbicidegroupid=@herbicidegroupid;";

                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {

                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sqlstatement, connection))
                        {
                            command.Parameters.AddWithValue("@herbicidegroupname", HerbicideGroupName);

                            command.Parameters.AddWithValue("@herbicidegroupid", HerbicideGroupID);
                            // Booleans are stored as 0 or 1, matching how Load reads them back.
                            Int64 lDeleted = Deleted == false ? 0 : 1;
                            command.Parameters.AddWithValue("@deleted", lDeleted);
                            command.Parameters.AddWithValue("@sortorder", SortOrder);
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                    ExistsInDatabase = true;

                    if (DBInfo.CREventSource != null)
                        DBInfo.CREventSource.HerbicideGroup_Changed(HerbicideGroupID, CREventTypeVerb.Update);

                }
                result = true;

            }
            catch (Exception ex)
            {

                NLog.Logger logger = LogManager.GetCurrentClassLogger();
                logger.Error(ex.ToString());
                result = false;

            }
            return result;
        }

        /// <summary>
        /// Follows the same steps as UpdateSaved, but inserts all four columns from the current
        /// properties and raises a Create event.
        /// </summary>
        private Boolean InsertNew(Boolean AddRevision)
        {
            Boolean result = false;
            try
            {

                if (AddRevision)
                    NewRevision();

                lock (typeof(DatabaseLocker))
                {
                    String sqlstatement =          "INSERT INTO herbicidegroups " +
                        "(herbicidegroupid,deleted,herbicidegroupname,sortorder) " + " VALUES (" +
                        "@herbicidegroupid,@deleted,@herbicidegroupname,@sortorder" +
                        ");";

                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sqlstatement, connection))
                        {
                            command.Parameters.AddWithValue("@herbicidegroupname", HerbicideGroupName);

                            command.Parameters.AddWithValue("@herbicidegroupid", HerbicideGroupID);
                            Int64 lDeleted = Deleted == false ? 0 : 1;
                            command.Parameters.AddWithValue("@deleted", lDeleted);
                            command.Parameters.AddWithValue("@sortorder", SortOrder);

                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                    ExistsInDatabase = true;
                    if (DBInfo.CREventSource != null)
                        DBInfo.CREventSource.HerbicideGroup_Changed(HerbicideGroupID, CREventTypeVerb.Create);


                }

                result = true;
            }
            catch (Exception ex)
            {

                NLog.Logger logger = LogManager.GetCurrentClassLogger();
                logger.Error(ex.ToString());
                result = false;

            }
            return result;
        }
        /// <summary>
        /// Soft-deletes the group with a revision from NewDeletedRevision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Sets deleted = 1 on the stored row instead of removing it, so a later Load still finds
        /// the row and reads Deleted as true. The affected-row count is not read, so the method
        /// returns true even when no row had this ID.
        /// </summary>
        public bool Delete(Boolean AddRevision)
        {
            Boolean result = false;

            try
            {
                if (AddRevision)
                    NewDeletedRevision();

                Guid deletedGroupID = HerbicideGroupID;

                lock (typeof(DatabaseLocker))
                {

                    String sqlstatement = "Update herbicidegroups set deleted = 1 WHERE herbicidegroupid=@herbicidegroupid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(sqlstatement, connection))
                        {
                            connection.Open();
                            command.Parameters.AddWithValue("@herbicidegroupid", HerbicideGroupID);

                            command.ExecuteNonQuery();

                            // ClearObject empties HerbicideGroupID here. The Destroy event below
                            // is raised with the deleted group's ID saved before the delete.
                            ClearObject();
                        }
                        connection.Close();
                    }
                }
                // This is set after ClearObject, so the instance ends with an empty ID, a fresh
                // sort order and Deleted true.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.HerbicideGroup_Changed(deletedGroupID, CREventTypeVerb.Destroy);
                result = true;

            }
            catch (Exception ex)
            {

                NLog.Logger logger = LogManager.GetCurrentClassLogger();
                logger.Error(ex.ToString());
                result = false;

            }

            return result;
        }


    }

    /// <summary>
    /// Plain value holder for bulk sync writes. FastInsert2 writes the whole row from the public
    /// fields without loading the row first, recording revisions or raising events.
    /// </summary>
    public class HerbicideGroup_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid HerbicideGroupID = System.Guid.Empty;

        public String HerbicideGroupName = "";

        /// <summary>
        /// FastInsert2 writes these defaults when a caller leaves a field unset; the V1 factory
        /// leaves name and sort order unset for deleted revisions.
        /// </summary>
        public Int64 SortOrder = DateTime.UtcNow.Ticks;

        public DateTime DateCreated = DateTime.Now;

        public Boolean Deleted;


        /// <summary>
        /// Exposes the group ID as the row identity required by IBaseRow_FastUpdate.
        /// </summary>
        public Guid UniqueRowID

        {
            get { return HerbicideGroupID; }
        }

        /// <summary>
        /// CompareTo reads this name when fast updates are sorted.
        /// </summary>
        private String _TableName = "herbicidegroups";
        public String TableName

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
        /// With ReuseCommand false, it builds a fresh Cmd1 on the wrapper's connection, with the
        /// statement and four parameters. With true, it only rebinds values, so the wrapper's Cmd1
        /// must have been built last by this method for this table. The cast throws
        /// InvalidCastException for any wrapper that is not a CommandWrapperSQLite.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = commandWrapperSQLite.Cmd1;

            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before it is replaced, because the wrapper
                    // holds only one Cmd1 at a time.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                command = commandWrapperSQLite.Cmd1;

                // Setup Parameters
                command.Parameters.Clear();

                // INSERT OR REPLACE lets one call either create the row or overwrite a stored row
                // that conflicts on a unique key, so no existence check is needed.
                String sqlstatement = "INSERT OR REPLACE INTO herbicidegroups (herbicidegroupid,deleted,herbicidegroupname,sortorder) " +
                    " VALUES (@herbicidegroupid,@deleted,@herbicidegroupname,@sortorder);";
                command.CommandText = sqlstatement;

                SQLiteParameter parameter_herbicidegroupid = command.CreateParameter();
                SQLiteParameter parameter_deleted = command.CreateParameter();
                SQLiteParameter parameter_herbicidegroupname = command.CreateParameter();
                SQLiteParameter parameter_sortorder = command.CreateParameter();

                parameter_herbicidegroupid.ParameterName = "@herbicidegroupid";
                parameter_deleted.ParameterName = "@deleted";
                parameter_herbicidegroupname.ParameterName = "@herbicidegroupname";
                parameter_sortorder.ParameterName = "@sortorder";

                command.Parameters.Add(parameter_herbicidegroupid);
                command.Parameters.Add(parameter_deleted);
                command.Parameters.Add(parameter_herbicidegroupname);
                command.Parameters.Add(parameter_sortorder);

            }


            // Values are bound by position, so indexes 0 to 3 must follow the order in which the
            // parameters were added above: id, deleted, name, sort order.
            command.Parameters[0].Value = HerbicideGroupID;

            Int64 lDeleted = Deleted == false ? 0 : 1;
            command.Parameters[1].Value = lDeleted;

            command.Parameters[2].Value = HerbicideGroupName;

            command.Parameters[3].Value = SortOrder;

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders by table name with StringLogicalComparer, so sorting a list of fast updates puts
        /// rows of the same table next to each other. Rows of the same table compare equal whatever
        /// their data.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Carries only the ID of the herbicide group an event refers to.
    /// </summary>
    public class HerbicideGroup_EventArgs : CR_EventArgs
    {
        public Guid HerbicideGroupID = System.Guid.Empty;
    }
}
