/*
 * Stores four acreage figures per field operation (previous, new, billable, demo) in a local
 * SQLite table keyed by field operation id, and moves them in and out of sync. The row class loads
 * by id, saves by checking whether the row exists and then running UPDATE or INSERT, and
 * soft-deletes; each step locks on typeof(DatabaseLocker) and opens its own connection from
 * DBInfo. Received revisions go through the dispatcher factory, which sends version 1 bodies to
 * the V1 factory and every other version to V2. The ref-list overloads write nothing: they append
 * a FastUpdate row and its revision record to FastUpdates, and that row later writes itself with
 * INSERT OR REPLACE through a shared command. Outgoing, the sync class loads the row named by a
 * revision and copies it into a V2 object, leaving the acreage unset when deleted.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;
using CropRecordsPCL.Sync;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Scrutor;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Row object keyed only by FieldOperationID; ExistsInDatabase is set true after a successful
    /// Load, update or insert and false after ClearObject.
    /// </summary>
    public class FieldOperationSwatMapsData : BaseRow, IFieldOperationSwatMapsData, IFieldOperationSwatMapsDataProperties
    {
        /// <summary>
        /// The row key is the field operation id itself, so there is no separate id column; the
        /// same value goes into every WHERE clause below.
        /// </summary>
        public override Guid RowID()
        {
            return FieldOperationID;
        }

        /// <summary>
        /// Guid.Empty means no id yet: SaveObject replaces it with a fresh Guid before writing, and
        /// ClearObject puts it back.
        /// </summary>
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        public double PreviousAcres { get; set; }
        public double NewAcres { get; set; }
        public double BillableAcres { get; set; }
        public double DemoAcres { get; set; }

        /// <summary>
        /// Fields stay at their defaults (0 acres, Guid.Empty, not deleted) until set or loaded.
        /// </summary>
        public FieldOperationSwatMapsData(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo must be assigned before Load, because Load builds its connection from
        /// DBInfo.ConnectionString; if the id is empty or not found, the object ends up cleared,
        /// including FieldOperationID.
        /// </summary>
        public FieldOperationSwatMapsData(DBInfo dbinfo, Guid FieldOperationSwatMapsDataID)
        {
            init();
            this.DBInfo = dbinfo;

            Load(FieldOperationSwatMapsDataID);
        }

        private void init()
        {
            TableName = "fieldoperationswatmapsdata";
            ObjectName = "fieldoperationswatmapsdata";
        }

        /// <summary>
        /// Saves without calling NewRevision, so no local revision is added; the factories use this
        /// when applying a revision received from sync.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Adds a revision and returns ExistsInDatabase, which is true once the update or insert
        /// has run; database errors throw rather than return false.
        /// </summary>
        public bool Save()
        {
            SaveObject(true);
            return this.ExistsInDatabase;
        }

        /// <summary>
        /// The existence check and the write run under two separate locks, with the id assigned
        /// first so both use the same key.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // Example: a new object still holding Guid.Empty gets a fresh Guid, the SELECT then
            // finds no row, and InsertNew runs.
            if (this.FieldOperationID == Guid.Empty)
                this.FieldOperationID = Guid.NewGuid();

            bool itemexists = false;

            //check if it exists in database
            lock (typeof(DatabaseLocker))
            {

                string cmdText = "SELECT fieldoperationid FROM fieldoperationswatmapsdata WHERE fieldoperationid=@fieldoperationid";
                using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn1))
                {
                    conn1.Open();

                    cmd.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);

                    // Any returned row counts as existing; the row's contents are not read here.
                    using (SRSQLiteDataAdapter da1 = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                    {
                        DataTable dtresult = new DataTable();
                        var numrows = da1.Fill(dtresult);
                        if (dtresult != null && dtresult.Rows.Count > 0)
                            itemexists = true;
                    }
                    conn1.Close();
                }

            }

            //determine whether to update or insert
            if (itemexists)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);

        }

        /// <summary>
        /// An empty id skips the query and counts as not found; the return value says whether a row
        /// was read into the object.
        /// </summary>
        public bool Load(Guid fieldOperationIdToLoad)
        {
            bool itemfound = false;
            if (fieldOperationIdToLoad != Guid.Empty)
            {

                lock (typeof(DatabaseLocker))
                {

                    string cmdText = "SELECT * FROM fieldoperationswatmapsdata WHERE fieldoperationid=@fieldoperationid";
                    using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn1.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn1))
                        {
                            cmd.Parameters.AddWithValue("@fieldoperationid", fieldOperationIdToLoad);
                            using (SRSQLiteDataAdapter da1 = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dtresult = new DataTable();
                                var numrows = da1.Fill(dtresult);
                                if (dtresult != null && dtresult.Rows.Count > 0)
                                {
                                    DataRow drresult = dtresult.Rows[0];

                                    FieldOperationID = fieldOperationIdToLoad;
                                    // The direct casts need SQLite to return REAL values as Double
                                    // and the deleted column as Int64; a NULL column comes back as
                                    // DBNull and throws InvalidCastException.
                                    PreviousAcres = (Double)drresult["previousacres"];
                                    NewAcres = (Double)drresult["newacres"];
                                    BillableAcres = (Double)drresult["billableacres"];
                                    DemoAcres = (Double)drresult["demoacres"];
                                    // Deleted is stored as an integer, and any non-zero value
                                    // reads as true, matching the 0/1 that the save paths write.
                                    var tempDeleted = (Int64)drresult["deleted"];
                                    Deleted = tempDeleted == 0 ? false : true;

                                    itemfound = true;
                                    this.ExistsInDatabase = true;
                                }
                            }
                        }

                        conn1.Close();
                    }
                }

            }
            // On a miss every field is reset, so a caller that passed an id now holds Guid.Empty
            // and must set the id again before saving.
            if (!itemfound)
                ClearObject();

            return itemfound;
        }

        //  the record exists so we're updating it with the object's values
        private void UpdateSaved(bool AddRevision)
        {

            // The revision call comes before the UPDATE statement is built and run.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string cmdText = "UPDATE fieldoperationswatmapsdata SET previousacres=@previousacres,newacres=@newacres,billableacres=@billableacres,demoacres=@demoacres,deleted=@deleted " +
                   " WHERE fieldoperationid=@fieldoperationid;";

                using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn1.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn1))
                    {
                        cmd.Parameters.AddWithValue("@previousacres", this.PreviousAcres);
                        cmd.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);
                        cmd.Parameters.AddWithValue("@newacres", this.NewAcres);
                        cmd.Parameters.AddWithValue("@billableacres", this.BillableAcres);
                        cmd.Parameters.AddWithValue("@demoacres", this.DemoAcres);
                        // Same 0/1 encoding that Load decodes.
                        var tempDeleted = this.Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", tempDeleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn1.Close();
                }

                // Set after the statement runs, so Save() returns true after an update.
                this.ExistsInDatabase = true;
            }

        }

        /// <summary>
        /// Reached only when SaveObject's SELECT found no row with this id.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                this.NewRevision();

            lock (typeof(DatabaseLocker))
            {

                string cmdText = "INSERT INTO fieldoperationswatmapsdata (fieldoperationid,previousacres,newacres,billableacres,demoacres,deleted) " +
                  "VALUES (@fieldoperationid,@previousacres,@newacres,@billableacres,@demoacres,@deleted);";

                using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn1.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn1))
                    {
                        cmd.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);
                        cmd.Parameters.AddWithValue("@previousacres", this.PreviousAcres);
                        cmd.Parameters.AddWithValue("@newacres", this.NewAcres);
                        cmd.Parameters.AddWithValue("@billableacres", this.BillableAcres);
                        cmd.Parameters.AddWithValue("@demoacres", this.DemoAcres);
                        var edeleted = this.Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", edeleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn1.Close();
                }
                this.ExistsInDatabase = true;

            }
        }

        //  clears object's properties and variables
        private void ClearObject()
        {
            PreviousAcres = default;
            FieldOperationID = Guid.Empty;
            NewAcres = default;
            BillableAcres = default;
            DemoAcres = default;

            this.Deleted = false;
            this.ExistsInDatabase = false;

        }

        //  clears object's properties and variables and marks it deleted in database
        public bool Delete()
        {
            return Delete(true);
        }

        //  clears object's properties and variables and marks it deleted in database
        public bool Delete(bool AddRevision)
        {

            if (AddRevision)
                NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                string cmdtext = "Update fieldoperationswatmapsdata set deleted=1 WHERE fieldoperationid=@fieldoperationid";
                using (SQLiteConnection conn1 = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(cmdtext, conn1))
                {
                    conn1.Open();
                    cmd.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);
                    cmd.ExecuteNonQuery();
                    // This must run after ExecuteNonQuery, because the UPDATE binds
                    // FieldOperationID and clearing first would target Guid.Empty.
                    ClearObject();
                    conn1.Close();
                }
            }

            // ClearObject has just set Deleted to false, so this runs afterwards: the object ends
            // with cleared values, an empty id and Deleted true, and the method returns true
            // whenever no exception is thrown.
            this.Deleted = true;
            return true;
        }


    }

    /// <summary>
    /// Plain carrier of one row's values for batched writes; it touches the database only in
    /// FastInsert2.
    /// </summary>
    public class FieldOperationSwatMapsData_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FieldOperationID = Guid.Empty;
        public double PreviousAcres;
        public double NewAcres;
        public double BillableAcres;
        public double DemoAcres;
        public bool Deleted;

        public string TableName { get; set; } = "fieldoperationswatmapsdata";

        public Guid UniqueRowID => this.FieldOperationID;


        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this table's statement and its six
        /// parameters in the order added below, because only values are rebound; pass false for the
        /// first row, or whenever Cmd1 was last prepared for a different statement.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSqlite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd2 = commandWrapperSqlite.Cmd1;

            // Any previous Cmd1 is disposed and replaced by a fresh command on the wrapper's
            // connection, so parameters from an earlier statement are not carried over.
            if (!ReuseCommand)
            {
                if (commandWrapperSqlite.Cmd1 == null)
                    commandWrapperSqlite.Cmd1 = commandWrapperSqlite.Connection.CreateCommand();
                else
                {
                    commandWrapperSqlite.Cmd1.Dispose();
                    commandWrapperSqlite.Cmd1 = commandWrapperSqlite.Connection.CreateCommand();

                }

                cmd2 = commandWrapperSqlite.Cmd1;

                cmd2.Parameters.Clear();

                // INSERT OR REPLACE covers both new and changed rows without an existence check:
                // when an existing row conflicts on a unique key, SQLite removes it and inserts
                // this one.
                const string cmdText = "INSERT OR REPLACE INTO fieldoperationswatmapsdata (fieldoperationid,previousacres,newacres,billableacres,demoacres,deleted) " +
                                "VALUES (@fieldoperationid,@previousacres,@newacres,@billableacres,@demoacres,@deleted);";

                cmd2.CommandText = cmdText;

                var param0 = cmd2.CreateParameter();
                var param1 = cmd2.CreateParameter();
                var param2 = cmd2.CreateParameter();
                var param3 = cmd2.CreateParameter();
                var param4 = cmd2.CreateParameter();
                var param5 = cmd2.CreateParameter();

                param0.ParameterName = "@fieldoperationid";
                param1.ParameterName = "@previousacres";
                param2.ParameterName = "@newacres";
                param3.ParameterName = "@billableacres";
                param4.ParameterName = "@demoacres";
                param5.ParameterName = "@deleted";

                cmd2.Parameters.Add(param0);
                cmd2.Parameters.Add(param1);
                cmd2.Parameters.Add(param2);
                cmd2.Parameters.Add(param3);
                cmd2.Parameters.Add(param4);
                cmd2.Parameters.Add(param5);
            }


            // Values are set by position, so indices 0 to 5 must follow the order in which the
            // parameters were added.
            cmd2.Parameters[0].Value = this.FieldOperationID;
            cmd2.Parameters[1].Value = this.PreviousAcres;
            cmd2.Parameters[2].Value = this.NewAcres;
            cmd2.Parameters[3].Value = this.BillableAcres;
            cmd2.Parameters[4].Value = this.DemoAcres;
            var tempDeleted = this.Deleted == false ? 0 : 1;
            cmd2.Parameters[5].Value = tempDeleted;

            cmd2.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so two rows of this table compare equal (0), and sorting a
        /// mixed list groups rows by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

    }

    //FieldOperationSwatMapsData sync object 
    [Attribute_SyncObjectName_Revision("fieldoperationswatmapsdata")]
    public class FieldOperationSwatMapsData_Sync : IObj_Sync
    {

        public FieldOperationSwatMapsData_Sync()
        {
            this.ObjectName = "fieldoperationswatmapsdata";
            this.ObjectNamePlural = "fieldoperationswatmapsdata";

            // Version 2 matches the Obj_FieldOperationSwatMapsData_V2 object that ToSyncObject
            // builds.
            this.LatestVersion = 2;

            return;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The object initializer runs after the constructor's Load, so the outgoing object
            // carries revision.RowID even when Load found no row and cleared the id.
            return ToSyncObject(new FieldOperationSwatMapsData(revision.DBInfo, revision.RowID) { FieldOperationID = revision.RowID }, revision);
        }

        /// <summary>
        /// Returns null if any exception is thrown while building the object; the catch block
        /// swallows it.
        /// </summary>
        public static object ToSyncObject(FieldOperationSwatMapsData fieldoperationswatmapsdata, Revision revision)
        {
            object result = null;

            try
            {
                Obj_FieldOperationSwatMapsData_V2 temp = new Obj_FieldOperationSwatMapsData_V2();

                temp.FieldOperationID = fieldoperationswatmapsdata.FieldOperationID;

                // Example: a row loaded with Deleted false but sent with a deleted revision gets
                // only FieldOperationID set, and the four acreage fields keep the V2 type's
                // defaults.
                if (fieldoperationswatmapsdata.Deleted == false && revision.Deleted == false)
                {
                    temp.PreviousAcres = fieldoperationswatmapsdata.PreviousAcres;
                    temp.NewAcres = fieldoperationswatmapsdata.NewAcres;
                    temp.BillableAcres = fieldoperationswatmapsdata.BillableAcres;
                    temp.DemoAcres = fieldoperationswatmapsdata.DemoAcres;
                }

                result = temp;
            }
            catch
            {
            }

            return result;
        }
    }

    [Attribute_SyncObjectName_Received("fieldoperationswatmapsdata")]
    [SRDISingleton]
    internal class Obj_FieldOperationSwatMapsData_Factory : IObj_Factory
    {
        private readonly Obj_FieldOperationSwatMapsData_V1_Factory _obj_FieldOperationSwatMapsData_V1_Factory;
        private readonly Obj_FieldOperationSwatMapsData_V2_Factory _obj_FieldOperationSwatMapsData_V2_Factory;

        public Obj_FieldOperationSwatMapsData_Factory(Obj_FieldOperationSwatMapsData_V1_Factory obj_FieldOperationSwatMapsData_V1_Factory, Obj_FieldOperationSwatMapsData_V2_Factory obj_FieldOperationSwatMapsData_V2_Factory)
        {
            this._obj_FieldOperationSwatMapsData_V1_Factory = obj_FieldOperationSwatMapsData_V1_Factory;
            this._obj_FieldOperationSwatMapsData_V2_Factory = obj_FieldOperationSwatMapsData_V2_Factory;
        }

        /// <summary>
        /// ObjectVersion 1 goes to the V1 factory; every other value, including 0 or a version
        /// above 2, is parsed as V2.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
                return _obj_FieldOperationSwatMapsData_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

            return _obj_FieldOperationSwatMapsData_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldOperationSwatMapsData_V1_Factory
    {
        /// <summary>
        /// Parses the version 1 body, loads any existing row with that id, overwrites it and saves
        /// it without adding a local revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                //get the sync object from the JSON string
                var obj_fieldoperationswatmapsdata_V1 = JsonConvert.DeserializeObject<Obj_FieldOperationSwatMapsData_V1>(revision.ObjectData);

                //setup the new object
                var row = new FieldOperationSwatMapsData(
                    revision.DBInfo,
                    obj_fieldoperationswatmapsdata_V1.FieldOperationID
                );

                // The id is set again because the constructor's Load clears it to Guid.Empty when
                // no row exists yet; DemoAcres is never assigned, so Save writes back the loaded
                // value, or 0 for a new row.
                row.FieldOperationID = obj_fieldoperationswatmapsdata_V1.FieldOperationID;
                row.PreviousAcres = obj_fieldoperationswatmapsdata_V1.PreviousAcres;
                row.NewAcres = obj_fieldoperationswatmapsdata_V1.NewAcres;
                row.BillableAcres = obj_fieldoperationswatmapsdata_V1.BillableAcres;
                row.Deleted = revision.Deleted;

                // The revision is built from the received one; Save(Revision) then writes the row
                // without calling NewRevision.
                Revision databaserevision = revision.ToDatabaseRevision(obj_fieldoperationswatmapsdata_V1.FieldOperationID, row);

                //saves our new row to the db
                row.Save(databaserevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure, including malformed JSON or a database error, is turned into
                // Success false with the full exception text rather than thrown.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationSwatMapsData_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// The body is read with the V2 shape; a version 1 body has no DemoAcres, so the stored demo
        /// acreage is read from the existing row and written back with the others.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Unlike the V2 fast path, this one reads the database once for each revision, through
            // the constructor's Load.
            var result = new ProcessRevisionResult();
            try
            {
                //get the sync object from the JSON string
                var obj_fieldoperationswatmapsdata_V1 = JsonConvert.DeserializeObject<Obj_FieldOperationSwatMapsData_V2>(revision.ObjectData);

                //setup the new object
                var row = new FieldOperationSwatMapsData_FastUpdate();

                row.FieldOperationID = obj_fieldoperationswatmapsdata_V1.FieldOperationID;
                row.PreviousAcres = obj_fieldoperationswatmapsdata_V1.PreviousAcres;
                row.NewAcres = obj_fieldoperationswatmapsdata_V1.NewAcres;
                row.BillableAcres = obj_fieldoperationswatmapsdata_V1.BillableAcres;
                // Building a full row runs a locked SELECT; if no row with this id exists, Load
                // clears the object and DemoAcres comes back as 0.
                row.DemoAcres = new FieldOperationSwatMapsData(revision.DBInfo, obj_fieldoperationswatmapsdata_V1.FieldOperationID).DemoAcres;
                row.Deleted = revision.Deleted;


                // The revision record is tied to the same id and table name as the queued row.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(obj_fieldoperationswatmapsdata_V1.FieldOperationID, row.TableName);

                // Nothing is written in this method: the row and then its revision record are only
                // appended to the caller's list, in that order.
                FastUpdates.Add(row);
                FastUpdates.Add(databaserevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationSwatMapsData_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }

    [SRDISingleton]
    internal class Obj_FieldOperationSwatMapsData_V2_Factory
    {
        /// <summary>
        /// Same flow as the V1 overload, except that DemoAcres is taken from the body instead of
        /// kept from the loaded row.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                //get the sync object from the JSON string
                var obj_fieldoperationswatmapsdata_V2 = JsonConvert.DeserializeObject<Obj_FieldOperationSwatMapsData_V2>(revision.ObjectData);

                //setup the new object
                var row = new FieldOperationSwatMapsData(
                    revision.DBInfo,
                    obj_fieldoperationswatmapsdata_V2.FieldOperationID
                );

                row.FieldOperationID = obj_fieldoperationswatmapsdata_V2.FieldOperationID;
                row.PreviousAcres = obj_fieldoperationswatmapsdata_V2.PreviousAcres;
                row.NewAcres = obj_fieldoperationswatmapsdata_V2.NewAcres;
                row.BillableAcres = obj_fieldoperationswatmapsdata_V2.BillableAcres;
                row.DemoAcres = obj_fieldoperationswatmapsdata_V2.DemoAcres;
                row.Deleted = revision.Deleted;

                Revision databaserevision = revision.ToDatabaseRevision(obj_fieldoperationswatmapsdata_V2.FieldOperationID, row);

                //saves our new row to the db
                row.Save(databaserevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationSwatMapsData_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// All five values come from the body, so unlike the V1 fast path this makes no database
        /// read.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                //get the sync object from the JSON string
                var obj_fieldoperationswatmapsdata_V2 = JsonConvert.DeserializeObject<Obj_FieldOperationSwatMapsData_V2>(revision.ObjectData);

                //setup the new object
                var row = new FieldOperationSwatMapsData_FastUpdate();

                row.FieldOperationID = obj_fieldoperationswatmapsdata_V2.FieldOperationID;
                row.PreviousAcres = obj_fieldoperationswatmapsdata_V2.PreviousAcres;
                row.NewAcres = obj_fieldoperationswatmapsdata_V2.NewAcres;
                row.BillableAcres = obj_fieldoperationswatmapsdata_V2.BillableAcres;
                row.DemoAcres = obj_fieldoperationswatmapsdata_V2.DemoAcres;
                row.Deleted = revision.Deleted;

                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(obj_fieldoperationswatmapsdata_V2.FieldOperationID, row.TableName);

                FastUpdates.Add(row);
                FastUpdates.Add(databaserevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationSwatMapsData_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
