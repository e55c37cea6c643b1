/*
 * Stores equipment manufacturer records (name, category, sort order, and deleted and obsolete
 * flags) in a SQLite table and carries them through sync. EquipmentManufacturer loads one row by
 * id. On save it first looks the id up to choose between UPDATE and INSERT, then raises a change
 * event through DBInfo.CREventSource. Deleting only sets the deleted flag.
 * EquipmentManufacturer_Sync builds an Obj_EquipmentManufacturer_V1 payload from a stored row, and
 * the factories turn an incoming JSON payload back into either a direct save or a queued
 * EquipmentManufacturer_FastUpdate plus revision. Each database method opens and closes its own
 * connection, logs any exception and returns false.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Helper;
using NLog;
using Scrutor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{

    /// <summary>
    /// Row object for one manufacturer. ExistsInDatabase becomes true after a successful load,
    /// update or insert, and the database operations report failure by returning false rather than
    /// throwing.
    /// </summary>
    public class EquipmentManufacturer : BaseRow, CropRecordsPCL.Models.IEquipmentManufacturer
    {
        /// <summary>
        /// Overrides BaseRow's row id with the manufacturer id.
        /// </summary>
        override public Guid RowID() { return this.EquipmentManufacturerID; }

        public bool Obsolete { get; set; }

        public Guid EquipmentManufacturerID { get; set; } = Guid.Empty;

        public string Manufacturer { get; set; } = "";
        public string Category { get; set; } = "";
        /// <summary>
        /// New objects default to the current UTC tick count, so a manufacturer created later sorts
        /// after earlier ones when ordered by this value.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public EquipmentManufacturer(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }


        /// <summary>
        /// Loads immediately. If the id is Guid.Empty or no row matches, Load runs Clear, so
        /// EquipmentManufacturerID ends up Guid.Empty instead of the requested id.
        /// </summary>
        public EquipmentManufacturer(DBInfo dbinfo, Guid EquipmentManufacturerID)
        {
            init();
            DBInfo = dbinfo;
            this.Load(EquipmentManufacturerID);
        }


        /// <summary>
        /// Both constructors call this first, to name the table and object on the base class.
        /// </summary>
        private void init()
        {
            this.TableName = "equipmentmanufacturers";
            this.ObjectName = "equipmentmanufacturer";
        }

        /// <summary>
        /// Normal save path: AddRevision is true, so NewRevision runs before the update or insert.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Used when applying a received sync change; passing false means NewRevision is not
        /// called.
        /// </summary>
        public bool Save(Revision rev) //strictly for sync object
        {
            return SaveObject(false);
        }

        /// <summary>
        /// An empty id is first replaced with a fresh Guid, so a brand-new object takes the insert
        /// path. Otherwise a lookup by id decides: a matching row means UpdateSaved, none means
        /// InsertNew, and AddRevision is passed through unchanged. For example, an object built
        /// with new EquipmentManufacturer(db) and then filled in is inserted under a new id, while
        /// a loaded one is updated. Any exception, including one from the lookup, is logged and
        /// yields false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool retval = false;

            try
            {
                // The id is assigned before the existence check, so the generated id is the one
                // the INSERT writes and the Create event reports.
                if (this.EquipmentManufacturerID == Guid.Empty)
                {
                    this.EquipmentManufacturerID = Guid.NewGuid();
                }

                bool doesExist = false;
                String readSQL = "SELECT equipmentmanufacturerid FROM equipmentmanufacturers WHERE equipmentmanufacturerid=@equipmentmanufacturerid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(readSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmanufacturerid", this.EquipmentManufacturerID);
                        using (System.Data.DataTable dataTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dataTable);
                                // Only the presence of a row matters; the selected column is never
                                // read.
                                if ((dataTable != null) && (dataTable.Rows.Count > 0))
                                {
                                    doesExist = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                if (doesExist)
                {
                    retval = this.UpdateSaved(AddRevision);
                }
                else
                {
                    retval = this.InsertNew(AddRevision);
                }


            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Copies the row with the given id into this object and returns true only when a row was
        /// found; an empty id skips the query. On a miss, Clear resets the fields and empties the
        /// id, but Deleted keeps its previous value. An exception is logged and returns false,
        /// leaving any fields already copied.
        /// </summary>
        public bool Load(Guid EquipmentManufacturerIDToLoad)
        {
            bool retval = false;

            try
            {
                if (EquipmentManufacturerIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM equipmentmanufacturers WHERE equipmentmanufacturerid=@equipmentmanufacturerid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@equipmentmanufacturerid", EquipmentManufacturerIDToLoad);

                            using (System.Data.DataTable dataTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dataTable);
                                    if ((dataTable != null) && (dataTable.Rows.Count > 0))
                                    {
                                        DataRow dr = dataTable.Rows[0];
                                        this.EquipmentManufacturerID = EquipmentManufacturerIDToLoad;
                                        this.Manufacturer = dr["manufacturer"].ToString();
                                        this.Category = dr["category"].ToString();
                                        // The unboxing casts to long throw if a column holds NULL
                                        // or a value not stored as a 64-bit integer; the catch
                                        // below then makes Load return false.
                                        this.SortOrder = (long)dr["sortorder"];


                                        long aa = (long)dr["deleted"];
                                        // Flags are stored as integers and any nonzero value reads
                                        // as true, so deleted=1 gives Deleted true and 0 gives
                                        // false.
                                        this.Deleted = (aa != 0);

                                        long bb = (long)dr["obsolete"];
                                        Obsolete = (bb != 0);

                                        retval = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();

                    }
                }

                if (!retval)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Rewrites all stored columns of the existing row from this object's current values, not
        /// just the changed ones. It then sets ExistsInDatabase and raises an Update event.
        /// NewRevision runs first, and only when AddRevision is true.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool retval = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                // This statement sets manufacturer, category, sortorder, deleted and obsolete.
                String updateSQL = @"UPDATE equipmentmanufacturers SET manufacturer=@manufacturer,category=@category,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete "
                           + @" WHERE equipmentmanufacturerid=@equipmentmanufacturerid;";



                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(updateSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@manufacturer", this.Manufacturer);
                        cmd.Parameters.AddWithValue("@category", this.Category);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.Parameters.AddWithValue("@equipmentmanufacturerid", this.EquipmentManufacturerID);

                        // Booleans are written as 1 or 0, the form Load turns back into a bool.
                        var ddel = (this.Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", ddel);
                        var dtobs = (this.Obsolete ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", dtobs);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }


                ExistsInDatabase = true;
                // The event source is optional; with none configured, the save still returns true
                // without any notification.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.EquipmentManufacturer_Changed(EquipmentManufacturerID, CREventTypeVerb.Update); }
                retval = true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }


        /// <summary>
        /// Called only from SaveObject after the lookup found no row with this id. It writes every
        /// column and raises a Create event on success.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool retval = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                String insertSQL = @"INSERT INTO equipmentmanufacturers (equipmentmanufacturerid,manufacturer,category,deleted,obsolete,sortorder) "
                                + "VALUES (@equipmentmanufacturerid,@manufacturer,@category,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(insertSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmanufacturerid", this.EquipmentManufacturerID);

                        var ddel = (this.Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", ddel);
                        cmd.Parameters.AddWithValue("@manufacturer", this.Manufacturer);
                        cmd.Parameters.AddWithValue("@category", this.Category);
                        var dtobs = (this.Obsolete ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", dtobs);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.EquipmentManufacturer_Changed(EquipmentManufacturerID, CREventTypeVerb.Create); }
                return true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Resets the data fields to the same defaults a new object gets, including a fresh
        /// tick-based SortOrder. Deleted and ExistsInDatabase are left as they are.
        /// </summary>
        private void Clear()
        {
            EquipmentManufacturerID = Guid.Empty;
            Manufacturer = "";
            Category = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }

        /// <summary>
        /// Default delete, which also records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }


        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1. When AddRevision is true,
        /// NewDeletedRevision runs before the update. Afterwards this object is cleared and Deleted
        /// is set, so its id becomes Guid.Empty and a later Save would generate a new id and take
        /// the insert path.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool retval = false;

            try
            {

                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                String updateSQL = @"Update equipmentmanufacturers set deleted=1 WHERE equipmentmanufacturerid=@equipmentmanufacturerid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(updateSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmanufacturerid", this.EquipmentManufacturerID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                // The id is captured before Clear empties it, so the Destroy event names the
                // deleted row.
                Guid deletedID = this.EquipmentManufacturerID;
                Clear();
                Deleted = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.EquipmentManufacturer_Changed(deletedID, CREventTypeVerb.Destroy); }
                retval = true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }

    }


    /// <summary>
    /// Lightweight row for batch sync writes. It holds its values in public fields, and FastInsert2
    /// writes them through the command held by a shared command wrapper instead of opening its own
    /// connection.
    /// </summary>
    public class EquipmentManufacturer_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {

        public bool Obsolete = false;
        public bool Deleted = false;
        public Guid UniqueRowID
        {
            get
            {
                return this.EquipmentManufacturerID;
            }
        }

        public string TableName
        {
            get
            {
                return this._TableName;
            }
            set
            {
                this._TableName = value;
            }
        }

        public Guid EquipmentManufacturerID = Guid.Empty;
        public string Manufacturer = "";
        public string Category = "";
        public long SortOrder = DateTime.UtcNow.Ticks;

        public EquipmentManufacturer_FastUpdate() { }

        /// <summary>
        /// When ReuseCommand is false, any previous Cmd1 is disposed and replaced by a new command
        /// carrying the INSERT OR REPLACE text and six parameters in a fixed order. When it is
        /// true, the existing Cmd1 is used as is and only the values are set. Values are assigned
        /// by position (index 0 is the id, index 3 deleted, index 5 sort order), so a reused
        /// command must have been built by this type. With ReuseCommand true and Cmd1 still null,
        /// the first parameter access throws.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite comm = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = comm.Cmd1;

            if (!ReuseCommand)
            {
                if (comm.Cmd1 == null)
                {
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }
                else
                {
                    comm.Cmd1.Dispose();
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }


                cmd = comm.Cmd1;

                cmd.Parameters.Clear();

                // With OR REPLACE, a row that conflicts with an existing one on a uniqueness
                // constraint replaces it instead of making the statement fail.
                String insertSQL = @"INSERT OR REPLACE INTO equipmentmanufacturers (equipmentmanufacturerid,manufacturer,category,deleted,obsolete,sortorder) "
                     + "VALUES (@equipmentmanufacturerid,@manufacturer,@category,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = insertSQL;

                var p0 = cmd.CreateParameter();
                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();
                var p5 = cmd.CreateParameter();

                p0.ParameterName = "@equipmentmanufacturerid";
                p1.ParameterName = "@manufacturer";
                p2.ParameterName = "@category";
                p3.ParameterName = "@deleted";
                p4.ParameterName = "@obsolete";
                p5.ParameterName = "@sortorder";

                // The order of these additions must match the indexes used below.
                cmd.Parameters.Add(p0);
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
                cmd.Parameters.Add(p5);

            }


            cmd.Parameters[0].Value = this.EquipmentManufacturerID;
            cmd.Parameters[1].Value = this.Manufacturer;
            cmd.Parameters[2].Value = this.Category;
            var iiDeleted = (this.Deleted ? 1 : 0);
            cmd.Parameters[3].Value = iiDeleted;
            var iiObsolete = (this.Obsolete ? 1 : 0);
            cmd.Parameters[4].Value = iiObsolete;
            cmd.Parameters[5].Value = this.SortOrder;

            cmd.ExecuteNonQuery();

        }

        private string _TableName = "equipmentmanufacturers";


        /// <summary>
        /// Ordering uses only TableName, through StringLogicalComparer, and never the row's id or
        /// values.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class EquipmentManufacturer_EventArgs : CR_EventArgs
    {
        public Guid EquipmentManufacturerID = Guid.Empty;
    }


    /// <summary>
    /// Builds outgoing version 1 sync payloads from stored manufacturer rows.
    /// </summary>
    [Attribute_SyncObjectName_Revision("equipmentmanufacturers")]
    public class EquipmentManufacturer_Sync : IObj_Sync
    {
        public EquipmentManufacturer_Sync()
        {
            ObjectName = "equipmentmanufacturer";
            ObjectNamePlural = "equipmentmanufacturers";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads the row named by the revision. The id is set again afterwards because Load empties
        /// it when no row matches, so the payload still carries the revision's id.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            EquipmentManufacturer obj = new EquipmentManufacturer(revision.DBInfo, revision.RowID);

            obj.EquipmentManufacturerID = revision.RowID;

            return ToSyncObject(obj, revision);

        }


        /// <summary>
        /// Only the id is copied when either the stored row or the revision is deleted, so delete
        /// payloads leave the other fields at their defaults. SortOrder is sent as a decimal
        /// string; for example, 1234 becomes "1234". Any exception is swallowed and the method
        /// returns null.
        /// </summary>
        public object ToSyncObject(EquipmentManufacturer equipmentmanufacturer, Revision revision)
        {
            object equipmentmanufacturer_Sync = null;

            try
            {
                var equipmentmanufacturer_Sync_For_Revision = new CropRecordsPCL.Sync.Obj_EquipmentManufacturer_V1();
                equipmentmanufacturer_Sync_For_Revision.EquipmentManufacturerID = equipmentmanufacturer.EquipmentManufacturerID;

                if (!equipmentmanufacturer.Deleted && !revision.Deleted)
                {
                    equipmentmanufacturer_Sync_For_Revision.Manufacturer = equipmentmanufacturer.Manufacturer;
                    equipmentmanufacturer_Sync_For_Revision.Category = equipmentmanufacturer.Category;
                    equipmentmanufacturer_Sync_For_Revision.Obsolete = equipmentmanufacturer.Obsolete;
                    equipmentmanufacturer_Sync_For_Revision.SortOrder = equipmentmanufacturer.SortOrder.ToString();
                }
                equipmentmanufacturer_Sync = equipmentmanufacturer_Sync_For_Revision;
            }
            catch { }
            return equipmentmanufacturer_Sync;
        }

    }

    /// <summary>
    /// Entry point for received equipmentmanufacturer payloads. Every call is forwarded to the
    /// overload of Obj_EquipmentManufacturer_V1_Factory.ProcessRevision that takes the FastUpdates
    /// list.
    /// </summary>
    [Attribute_SyncObjectName_Received("equipmentmanufacturer")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_EquipmentManufacturer_Factory : IObj_Factory
    {
        Obj_EquipmentManufacturer_V1_Factory abs;
        public Obj_EquipmentManufacturer_Factory(Obj_EquipmentManufacturer_V1_Factory obj_EquipmentManufacturer_V1_Factory)
        {
            abs = obj_EquipmentManufacturer_V1_Factory;
        }


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return abs.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_EquipmentManufacturer_V1_Factory
    {
        /// <summary>
        /// Direct path: deserializes the payload, loads any existing row, overwrites its fields
        /// unless the revision is a delete, and saves through Save(Revision), so NewRevision is not
        /// called.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ret = new ProcessRevisionResult();

            var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_EquipmentManufacturer_V1>(revision.ObjectData);

            var dbObj = new EquipmentManufacturer(revision.DBInfo, obj.EquipmentManufacturerID); //create from database
            // Reassigned because the constructor's Load clears the id when the row does not exist
            // yet, and the save must then insert under the incoming id.
            dbObj.EquipmentManufacturerID = obj.EquipmentManufacturerID;

            if (!revision.Deleted)
            {
                dbObj.Manufacturer = obj.Manufacturer;
                dbObj.Category = obj.Category;
                // A SortOrder string that does not parse, such as "abc" or null, leaves
                // sortorderLong at 0.
                long.TryParse(obj.SortOrder, out long sortorderLong);
                dbObj.SortOrder = sortorderLong;
                dbObj.SortOrder = sortorderLong;
                dbObj.Obsolete = obj.Obsolete;
            }

            // For a delete revision, the loaded object keeps its stored name, category and sort
            // order, and only the flag changes.
            dbObj.Deleted = revision.Deleted;

            Revision dbObjRevisison = revision.ToDatabaseRevision(obj.EquipmentManufacturerID, dbObj);

            dbObj.Save(dbObjRevisison);

            return ret;
        }


        /// <summary>
        /// Batch path with no database access: it builds a fast-update row from the payload and
        /// appends it, followed by its revision, to FastUpdates. For a delete revision only the id
        /// and Deleted are set, so the queued row carries an empty name and category, a
        /// current-tick SortOrder and deleted=1.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            var ret = new ProcessRevisionResult();

            var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_EquipmentManufacturer_V1>(revision.ObjectData);

            var dbObj_FastUpdate = new EquipmentManufacturer_FastUpdate();
            dbObj_FastUpdate.EquipmentManufacturerID = obj.EquipmentManufacturerID;
            if (!revision.Deleted)
            {
                dbObj_FastUpdate.Manufacturer = obj.Manufacturer;
                dbObj_FastUpdate.Category = obj.Category;
                long.TryParse(obj.SortOrder, out long sortorderLong);
                dbObj_FastUpdate.SortOrder = sortorderLong;
                dbObj_FastUpdate.SortOrder = sortorderLong;
                dbObj_FastUpdate.Obsolete = obj.Obsolete;
            }

            dbObj_FastUpdate.Deleted = revision.Deleted;

            // The revision takes the fast row's TableName, which is "equipmentmanufacturers"
            // unless changed.
            Revision_FastUpdate dbObjRevisison_FastUpdate = revision.ToDatabaseRevisionFast(obj.EquipmentManufacturerID, dbObj_FastUpdate.TableName);

            FastUpdates.Add(dbObj_FastUpdate);
            FastUpdates.Add(dbObjRevisison_FastUpdate);

            return ret;
        }
    }


}
