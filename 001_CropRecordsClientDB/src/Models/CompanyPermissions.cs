/*
 * Company Permissions to enable or disable company specific features
*/

using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL;


namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// CompanyPermissions object
    /// </summary>
    public class CompanyPermissions : BaseRow, ICompanyPermissionsProperties
    {
        /// <summary>
        /// ID in database: this is the primary key
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;

        #region Bool Properties

        /// <summary>
        /// Stored in the rxexportenabled INTEGER column as 1 or 0; LoadFromDataRow treats any
        /// nonzero value as true.
        /// </summary>
        public bool RxExportEnabled { get; set; }

        /// <summary>
        /// Kept in the telvevexreportingenabled column with the same 1/0 mapping.
        /// </summary>
        public bool TelveVexReportingEnabled { get; set; }


        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dbinfo"></param>
        public CompanyPermissions(DBInfo dbinfo)
        {
            // Init sets the table and object names first. DBInfo must be set before Load, Save or
            // Delete, because each opens a connection from DBInfo.ConnectionString.
            Init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once. Callers can read ExistsInDatabase, which Load leaves false when no row
        /// matches; in that case CompanyID still holds a non-empty companyId.
        /// </summary>
        public CompanyPermissions(DBInfo dbinfo, Guid companyId)
        {
            Init();
            DBInfo = dbinfo;
            Load(companyId);
        }

        private void Init()
        {
            TableName = "companypermissions";
            ObjectName = "companypermission";
        }

        /// <summary>
        /// Returns the primary key, which for this table is the company ID itself; there is no
        /// separate row ID column.
        /// </summary>
        public override Guid RowID() { return CompanyID; }

        /// <summary>
        /// Re Load this object (CompanyID) from database
        /// </summary>
        /// <returns></returns>
        public bool Reload()
        {
            // Re-reads using the current CompanyID; if that is Guid.Empty, every field is cleared
            // and false is returned.
            return Load(CompanyID);
        }

        /// <summary>
        /// Load companyid's CompanyPermissions from database
        /// </summary>
        /// <param name="companyIdToLoad"></param>
        /// <returns></returns>
        public bool Load(Guid companyIdToLoad)
        {
            CompanyID = companyIdToLoad;
            bool success = false;
            // An empty ID short-circuits to Clear, which leaves CompanyID as Guid.Empty and
            // ExistsInDatabase false, with no query run.
            if (companyIdToLoad == Guid.Empty) { Clear(); return false; }

            // All database access in this class holds the lock on the DatabaseLocker type object,
            // so it is serialized with any other code that locks the same object.
            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT * FROM companypermissions WHERE companyid=@companyid";
                using (SQLiteConnection conn = new (DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", companyIdToLoad);
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // companyid is the primary key, so at most one row comes back;
                                // with none, success stays false.
                                if (dt.Rows.Count > 0) { success = LoadFromDataRow(dt.Rows[0]); }
                            }
                        }
                    }
                }
            }

            // On any failure the fields are reset but CompanyID is put back. A later Save then
            // writes to the requested company, inserting a row when none existed.
            if (!success) { Clear(); CompanyID = companyIdToLoad; }
            return success;
        }

        /// <summary>
        /// Load companyid's CompanyPermissions from DataRow
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool LoadFromDataRow(DataRow dr)
        {
            try
            {
                // Guid.Parse throws on a value that is not a GUID string; the catch below handles
                // that case.
                CompanyID = Guid.Parse(dr["companyid"].ToString());
                // Flags come back as Int64, and any nonzero value means true: a stored 2 gives
                // true, 0 gives false. A NULL or non-integer value makes the cast throw and lands
                // in the catch.
                Int64 rec; rec = (Int64)dr["rxexportenabled"]; RxExportEnabled = (rec == 0 ? false : true);
                rec = (Int64)dr["telvevexreportingenabled"]; TelveVexReportingEnabled = (rec == 0 ? false : true);
                rec = (Int64)dr["deleted"]; Deleted = (rec == 0 ? false : true);
                // Only reached when every column parsed, so ExistsInDatabase is true only for a
                // fully loaded row.
                ExistsInDatabase = true;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading CompanyPermissions from DataRow: " + ex.Message);
                // Clear also wipes CompanyID; when this is called from Load, Load restores the ID
                // because the result is false.
                Clear();
                return false;
            }
        }

        /// <summary>
        /// Resets every field to its default, CompanyID included. Callers that need to keep the ID,
        /// as Load does, must restore it afterwards.
        /// </summary>
        private void Clear()
        {
            CompanyID = Guid.Empty;
            RxExportEnabled = false;
            TelveVexReportingEnabled = false;
            Deleted = false;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// Save this added/changed CompanyPermissions object to database
        /// </summary>
        public void Save()
        {
            // Chooses UPDATE or INSERT by querying the table, not by reading ExistsInDatabase.
            SaveObject();
        }

        private void SaveObject()
        {
            // After Save, CompanyID is never empty.
            if (this.CompanyID == Guid.Empty)
            {
                //A new object was created that was not load from database
                CompanyID = Guid.NewGuid();
            }

            // The existence check and the write below each take the lock on their own, so they are
            // two separate locked steps.
            bool row_exists = false;
            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT companyid FROM companypermissions WHERE companyid=@companyid";
                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new();
                                da.Fill(dt);
                                if (dt.Rows.Count > 0) { row_exists = true; }
                            }
                        }
                    }
                }
            }
            // An existing row is updated in place; otherwise a new row is inserted with the
            // current field values.
            if (row_exists) { UpdateSaved(); }
            else { InsertNew(); }

        }

        private void UpdateSaved()
        {
            lock (typeof(DatabaseLocker))
            {
                // Writes all three flag columns from the object, so fields not changed since Load
                // are written back with their loaded values.
                string query = @"UPDATE companypermissions SET 
                                rxexportenabled=@rxexportenabled,
                                telvevexreportingenabled=@telvevexreportingenabled,
                                deleted=@deleted
                                WHERE companyid=@companyid;";

                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new(query, conn))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                // Reached only after ExecuteNonQuery returns; if the command throws, the flag
                // keeps its earlier value.
                ExistsInDatabase = true;
            }
        }

        private void InsertNew()
        {
            lock (typeof(DatabaseLocker))
            {
                // Every column is given explicitly, so the schema defaults are not used here.
                string query = @"INSERT INTO companypermissions (
                                companyid, rxexportenabled, telvevexreportingenabled, deleted) 
                               VALUES (
                                @companyid, @rxexportenabled, @telvevexreportingenabled, @deleted);";

                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new(query, conn))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Shared by UPDATE and INSERT, which both use these four parameter names; bools go in as 1
        /// or 0 to match the INTEGER columns.
        /// </summary>
        private void AddParameters(SQLiteCommand cmd)
        {
            cmd.Parameters.AddWithValue("@companyid", CompanyID);
            cmd.Parameters.AddWithValue("@rxexportenabled", RxExportEnabled ? 1 : 0);
            cmd.Parameters.AddWithValue("@telvevexreportingenabled", TelveVexReportingEnabled ? 1 : 0);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
        }

        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public void Delete() { Delete(true); }


        /// <summary>
        /// Mark a CompanyPermissions as deleted in the database.
        /// </summary>
        public void Delete(bool addRevision)
        {
            // The revision is created before the row is marked, and outside the database lock.
            if (addRevision) { NewDeletedRevision(); }
            // Only sets the deleted flag; the row and its other column values stay in the table.
            string query = "UPDATE companypermissions SET deleted=1 WHERE companyid=@companyid";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            // The in-memory object is reset after the update, so CompanyID becomes Guid.Empty and
            // the flags false; Deleted is then set to true.
            Clear();
            Deleted = true;
        }



        #region FastUpdate

        /// <summary>
        /// Plain field holder for batch writing. It mirrors the table columns and writes them with
        /// INSERT OR REPLACE through a command the caller shares, without the existence check that
        /// Save does.
        /// </summary>
        public class CompanyPermissions_FastUpdate : IBaseRow_FastUpdate

        {
            public Guid CompanyID = Guid.Empty;
            public bool RxExportEnabled;
            public bool TelveVexReportingEnabled;
            public bool Deleted;

            /// <summary>
            /// Same table name as CompanyPermissions uses; CompareTo orders rows by this value.
            /// </summary>
            private string _TableName = "companypermissions";
            public Guid UniqueRowID { get { return CompanyID; } }
            public string TableName { get { return _TableName; } set { _TableName = value; } }

            /// <summary>
            /// Fast insert 
            /// </summary>
            public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
            {
                //Convert IDbCommand_Wrapper to Client version.
                CommandWrapperSQLite myCmdWrapper = (CommandWrapperSQLite)commandWrapper;
                // Cmd1 on the wrapper holds the prepared command between calls.
                SQLiteCommand cmd = myCmdWrapper.Cmd1;

                bool CreateCmd = true;
                // With ReuseCommand true, Cmd1 must already hold this INSERT OR REPLACE and its
                // four parameters, because only the values are set below.
                if (ReuseCommand == true) { CreateCmd = false; }

                if (CreateCmd == true)
                {
                    if (myCmdWrapper.Cmd1 == null)
                    {
                        myCmdWrapper.Cmd1 = myCmdWrapper.Connection.CreateCommand();
                    }
                    else
                    {
                        // Any previous command on the wrapper is disposed before a new one is
                        // created on the same connection.
                        myCmdWrapper.Cmd1.Dispose();
                        myCmdWrapper.Cmd1 = myCmdWrapper.Connection.CreateCommand();
                    }

                    cmd = myCmdWrapper.Cmd1;
                    cmd.Parameters.Clear();

                    // INSERT OR REPLACE keys on the companyid primary key. An existing row for the
                    // company is replaced whole and a missing one is inserted, so every column
                    // takes this object's field values.
                    string query = @"INSERT OR REPLACE INTO companypermissions (companyid,rxexportenabled,telvevexreportingenabled,deleted) VALUES (@companyid,@rxexportenabled,@telvevexreportingenabled,@deleted);";
                    cmd.CommandText = query;

                    // The values below are set by index 0 to 3, not by name, so parameters must be
                    // added in this order.
                    SQLiteParameter param1 = cmd.CreateParameter();
                    SQLiteParameter param2 = cmd.CreateParameter();
                    SQLiteParameter param3 = cmd.CreateParameter();
                    SQLiteParameter param4 = cmd.CreateParameter();

                    param1.ParameterName = "@companyid";
                    param2.ParameterName = "@rxexportenabled";
                    param3.ParameterName = "@telvevexreportingenabled";
                    param4.ParameterName = "@deleted";

                    cmd.Parameters.Add(param1);
                    cmd.Parameters.Add(param2);
                    cmd.Parameters.Add(param3);
                    cmd.Parameters.Add(param4);
                }
                cmd.Parameters[0].Value = CompanyID;
                // Flags become Int64 1 or 0, the form LoadFromDataRow expects when reading them
                // back.
                Int64 rec1 = RxExportEnabled ? 1 : 0;
                cmd.Parameters[1].Value = rec1;
                Int64 rec2 = TelveVexReportingEnabled ? 1 : 0;
                cmd.Parameters[2].Value = rec2;
                Int64 rec3 = Deleted ? 1 : 0;
                cmd.Parameters[3].Value = rec3;

                // Writes one row per call; the command stays on the wrapper for the next call.
                cmd.ExecuteNonQuery();
            } //End fastInsert

            public int CompareTo(IBaseRow_FastUpdate baserow2)
            {
                // Orders rows by table name with a logical string comparison, so sorting a list of
                // fast updates puts rows for the same table next to each other.
                return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
            }

        }

        #endregion FastUpdate

    }
}



namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// Schema and sync setup for the companypermissions table; the SQL is appended to ChangesToMake
    /// for the caller to run rather than executed here.
    /// </summary>
    public static class CompanyPermissions_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Current schema, already including telvevexreportingenabled. The flags are INTEGER
            // with default 0, and companyid is the primary key.
            ChangesToMake.Add(@"CREATE TABLE companypermissions(companyid GUID NOT NULL,rxexportenabled INTEGER DEFAULT 0,telvevexreportingenabled INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT companypermissions_pkey PRIMARY KEY (companyid));");
        }

        /// <summary>
        /// Brings a table that lacks telvevexreportingenabled up to the CreateTable schema. On a
        /// table built by the current CreateTable, the ALTER fails, because SQLite rejects adding
        /// an existing column.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE companypermissions ADD COLUMN telvevexreportingenabled INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE companypermissions SET telvevexreportingenabled = 0 WHERE telvevexreportingenabled != 0");
        }

        /// <summary>
        /// Removes pending companypermissions requests for this device, then queues one new request
        /// with QueueSeq "0" and Errors false.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            //Delete remaining download packets for this tableName/type
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "companypermissions", clientDeviceUser.ClientDeviceID);

            //Create a new download packet for this tableName/type
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo)
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "companypermissions",
                QueueSeq = "0",
                Errors = false
            };
            tableDataRequest.Save();
        }

    }
}

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// Applies a V1 company-permissions revision, either through CompanyPermissions.Save or by
    /// queuing FastUpdate rows for a batch write.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyPermissions_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                //Convert revision data
                Obj_CompanyPermissions_V1 json_Obj = JsonConvert.DeserializeObject<Obj_CompanyPermissions_V1>(revision.ObjectData);
                // Loads the current row, or blank flags when none exists, so fields this revision
                // does not set keep their stored values.
                CompanyPermissions localObject = new CompanyPermissions(revision.DBInfo, json_Obj.RowID);
                // A deleted revision leaves the flag values as loaded; only Deleted changes.
                if (!revision.Deleted)
                {
                    // V1 carries no lab reporting flag, so the full path keeps the stored
                    // TelveVexReportingEnabled value.
                    localObject.RxExportEnabled = json_Obj.RxExportEnabled;
                }
                localObject.Deleted = revision.Deleted;

                //Save changes to local object and create a new revision
                revision.ToDatabaseRevision(json_Obj.RowID, localObject);
                // Save picks UPDATE or INSERT, so a revision for a company with no local row
                // creates one.
                localObject.Save();
                result.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a JSON deserialization failure, is caught and returned as
                // a failed result with the full exception text.
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyPermissions_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Batch variant: writes nothing to the company row itself, and instead adds a FastUpdate
        /// row and its revision to FastUpdates for the caller to write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                //Convert revision data
                Obj_CompanyPermissions_V1 json_Obj = JsonConvert.DeserializeObject<Obj_CompanyPermissions_V1>(revision.ObjectData);
                // Starts from default fields, so a deleted revision writes false flags along with
                // deleted=1 when the row is replaced.
                CompanyPermissions.CompanyPermissions_FastUpdate localObject = new CompanyPermissions.CompanyPermissions_FastUpdate();
                localObject.CompanyID = json_Obj.RowID;
                if (!revision.Deleted)
                {
                    // The fast path starts from a blank object and replaces the whole row, so V1
                    // here carries over the stored TelveVexReportingEnabled value, as the full path does.
                    localObject.TelveVexReportingEnabled = new CompanyPermissions(revision.DBInfo, json_Obj.RowID).TelveVexReportingEnabled;
                    localObject.RxExportEnabled = json_Obj.RxExportEnabled;
                }
                localObject.Deleted = revision.Deleted;
                
                //Save changes to local object and create a new revision
                Revision_FastUpdate revisionObj = revision.ToDatabaseRevisionFast(json_Obj.RowID, localObject.TableName);
                // Two entries per revision: the row object first, then its revision record.
                FastUpdates.Add(localObject);
                FastUpdates.Add(revisionObj);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyPermissions_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

    }
}


namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// V2 handler with the same flow as V1, except that V2 data carries both flags, so both are
    /// taken from the revision.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyPermissions_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                //Convert revision data
                Obj_CompanyPermissions_V2 json_Obj = JsonConvert.DeserializeObject<Obj_CompanyPermissions_V2>(revision.ObjectData);
                CompanyPermissions localObject = new CompanyPermissions(revision.DBInfo, json_Obj.RowID);
                if (!revision.Deleted)
                {
                    localObject.RxExportEnabled = json_Obj.RxExportEnabled;
                    // Unlike V1, TelveVexReportingEnabled is overwritten from the revision data.
                    localObject.TelveVexReportingEnabled = json_Obj.TelveVexReportingEnabled;
                }
                localObject.Deleted = revision.Deleted;
                //Save changes to local object and create a new revision
                revision.ToDatabaseRevision(json_Obj.RowID, localObject);
                localObject.Save();
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyPermissions_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                //Convert revision data
                Obj_CompanyPermissions_V2 json_Obj = JsonConvert.DeserializeObject<Obj_CompanyPermissions_V2>(revision.ObjectData);
                // Starts blank like the V1 fast path, but needs no stored value, since V2 supplies
                // both flags.
                CompanyPermissions.CompanyPermissions_FastUpdate localObject = new CompanyPermissions.CompanyPermissions_FastUpdate();
                localObject.CompanyID = json_Obj.RowID;
                if (!revision.Deleted)
                {
                    localObject.RxExportEnabled = json_Obj.RxExportEnabled;
                    localObject.TelveVexReportingEnabled = json_Obj.TelveVexReportingEnabled;
                }
                localObject.Deleted = revision.Deleted;
                //Save changes to local object and create a new revision
                Revision_FastUpdate revisionObj = revision.ToDatabaseRevisionFast(json_Obj.RowID, localObject.TableName);
                FastUpdates.Add(localObject);
                FastUpdates.Add(revisionObj);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyPermissions_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

    }
}
