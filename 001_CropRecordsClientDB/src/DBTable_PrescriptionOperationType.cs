/*
 * Maps the prescriptionoperationtypes SQLite table to objects and back, for local edits, bulk
 * writes and sync. A PrescriptionOperationType reads one row by id, and Save first checks whether
 * that id exists, then updates or inserts. Delete only sets deleted=1, so the row stays for sync.
 * Row reads and writes in that class run under a lock on typeof(DatabaseLocker), and each opens
 * its own connection. The async repository lists enabled rows by reusing LoadFromDataRow. The _DB
 * class adds schema statements to a caller's change list and queues a re-download, FastUpdate
 * writes rows in bulk through a reusable command, and OperationType_Sync turns a revision into a
 * V2 sync object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.OperationType;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One row of prescriptionoperationtypes; the property defaults match Clear and the column
    /// defaults in CreateTable.
    /// </summary>
    public class PrescriptionOperationType : BaseRow, CropRecordsPCL.Models.IPrescriptionOperationTypeProperties
    {
        /// <summary>
        /// Gives BaseRow the primary key, so revision and sync code refer to the row by its
        /// PrescriptionOperationTypeId.
        /// </summary>
        public override Guid RowID()
        {
            return PrescriptionOperationTypeId;
        }

        // Database Columns
        public Guid PrescriptionOperationTypeId { get; set; } = Guid.Empty;
        public string Name { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// The value AllEnabled orders by; a row added without it gets 0 from the column default.
        /// </summary>
        public Int64 SortOrder { get; set; }

        public PrescriptionOperationType(DBInfo dbinfo)
        {
            Init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once; if no row matches, the object keeps the requested id with
        /// ExistsInDatabase false, so a later Save inserts under that id.
        /// </summary>
        public PrescriptionOperationType(DBInfo dbinfo, Guid prescriptionOperationTypeId)
        {
            Init();
            DBInfo = dbinfo;
            Load(prescriptionOperationTypeId);
        }

        /// <summary>
        /// ObjectName is the same string that OperationType_Sync and ReDownloadData use for this
        /// type.
        /// </summary>
        private void Init()
        {
            TableName = "prescriptionoperationtypes";
            ObjectName = "prescriptionoperationtype";
        }

        #region "Load, Save, Insert, Update"

        /// <summary>
        /// Re-reads the current id, discarding unsaved changes; with Guid.Empty it just clears the
        /// object and returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(PrescriptionOperationTypeId);
        }

        /// <summary>
        /// The id is assigned first so it is known during the load; an empty id clears everything,
        /// which sets it back to Guid.Empty.
        /// </summary>
        public bool Load(Guid prescriptionOperationTypeIdToLoad)
        {
            PrescriptionOperationTypeId = prescriptionOperationTypeIdToLoad;
            var returnVal = false;

            if (prescriptionOperationTypeIdToLoad == Guid.Empty)
            {
                Clear();
                return false;
            }

            // The lock on the shared Type object serialises this read with every other block
            // locking typeof(DatabaseLocker).
            lock (typeof(DatabaseLocker))
            {
                var queryString = @"SELECT * FROM prescriptionoperationtypes WHERE prescriptionoperationtypeid=@prescriptionoperationtypeid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@prescriptionoperationtypeid", prescriptionOperationTypeIdToLoad);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var dt = new DataTable();
                            da.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                // The id is the primary key, so at most one row comes back; an
                                // empty table leaves returnVal false.
                                returnVal = LoadFromDataRow(dt.Rows[0]);
                            }
                        }
                    }
                }
            }

            // On a miss or a failed parse, fields go back to defaults but the requested id is put
            // back. For example, Load(X) with no row X leaves Id = X, Name = "", Enabled = true
            // and ExistsInDatabase = false.
            if (!returnVal)
            {
                Clear();
                PrescriptionOperationTypeId = prescriptionOperationTypeIdToLoad;
            }

            return returnVal;
        }

        /// <summary>
        /// Also used by AllEnabled for each row of a bulk query. It returns false instead of
        /// throwing, and in that case the object is cleared.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr)
        {
            try
            {
                // The id is read through its string form and parsed; a value that does not parse
                // throws and ends in the catch below.
                PrescriptionOperationTypeId = Guid.Parse(dr["prescriptionoperationtypeid"].ToString());
                Name = dr["name"].ToString();
                // Integer columns come back as Int64, so the casts work for 0 or 1; a NULL value
                // makes the cast throw, which also lands in the catch.
                Enabled = (Int64)dr["enabled"] != 0;
                Deleted = (Int64)dr["deleted"] != 0;
                SortOrder = (Int64)dr["sortorder"];

                ExistsInDatabase = true;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading PrescriptionOperationType from DataRow: " + ex.Message);
                Clear();
                return false;
            }
        }

        /// <summary>
        /// Resets every column field and ExistsInDatabase, including the id, so callers that want
        /// to keep the id must set it again.
        /// </summary>
        private void Clear()
        {
            PrescriptionOperationTypeId = Guid.Empty;
            Name = string.Empty;
            Enabled = true;
            Deleted = false;
            SortOrder = 0;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Writes the row without calling NewRevision, unlike Save().
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// A new object gets a fresh Guid here, so the existence check below always runs with a
        /// real id.
        /// </summary>
        private void SaveObject(bool addRevision)
        {
            if (PrescriptionOperationTypeId == Guid.Empty)
            {
                PrescriptionOperationTypeId = Guid.NewGuid();
            }

            var alreadyExists = false;

            lock (typeof(DatabaseLocker))
            {
                var queryString = @"SELECT prescriptionoperationtypeid FROM prescriptionoperationtypes WHERE prescriptionoperationtypeid=@prescriptionoperationtypeid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@prescriptionoperationtypeid", PrescriptionOperationTypeId);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var dt = new DataTable();
                            da.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                alreadyExists = true;
                            }
                        }
                    }
                }
            }

            // Choosing UPDATE or INSERT by looking up the id keeps a second Save of a new object
            // from adding a second row with the same key.
            if (alreadyExists)
            {
                UpdateSaved(addRevision);
            }
            else
            {
                InsertNew(addRevision);
            }
        }

        /// <summary>
        /// The revision is recorded before the row is written.
        /// </summary>
        private void UpdateSaved(bool addRevision)
        {
            if (addRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // The id appears only in WHERE, so an update never changes a row's key.
                var queryString = @"UPDATE prescriptionoperationtypes SET 
                                name=@name,
                                enabled=@enabled,
                                deleted=@deleted,
                                sortorder=@sortorder
                                WHERE prescriptionoperationtypeid=@prescriptionoperationtypeid;";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(queryString, conn))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// The INSERT would fail on a duplicate key, so SaveObject calls this only after finding no
        /// row with this id.
        /// </summary>
        private void InsertNew(bool addRevision)
        {
            if (addRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                var queryString = @"INSERT INTO prescriptionoperationtypes (
                                prescriptionoperationtypeid, name, enabled, deleted, sortorder) 
                               VALUES (
                                @prescriptionoperationtypeid, @name, @enabled, @deleted, @sortorder);";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(queryString, conn))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Booleans are stored as 1 or 0 so they match the INTEGER columns and the enabled=1 AND
        /// deleted=0 filter in AllEnabled.
        /// </summary>
        private void AddParameters(SQLiteCommand cmd)
        {
            cmd.Parameters.AddWithValue("@prescriptionoperationtypeid", PrescriptionOperationTypeId);
            cmd.Parameters.AddWithValue("@name", Name);
            cmd.Parameters.AddWithValue("@enabled", Enabled ? 1 : 0);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
            cmd.Parameters.AddWithValue("@sortorder", SortOrder);
        }

        /// <summary>
        /// A delete with no argument records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// A soft delete: the row stays with deleted=1, so Load can still read it and sync can send
        /// a deleted revision for it.
        /// </summary>
        public void Delete(bool addRevision)
        {
            if (addRevision)
            {
                NewDeletedRevision();
            }

            var queryString = @"UPDATE prescriptionoperationtypes SET deleted=1 WHERE prescriptionoperationtypeid=@prescriptionoperationtypeid";

            lock (typeof(DatabaseLocker))
            {
                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(queryString, conn))
                    {
                        cmd.Parameters.AddWithValue("@prescriptionoperationtypeid", PrescriptionOperationTypeId);
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // Afterwards the object holds only defaults plus Deleted = true, and its id is
            // Guid.Empty, so a later Save would create a new row with a new id.
            Clear();
            Deleted = true;
        }

        #endregion
    }

    /// <summary>
    /// Lists prescription operation types for the user database named by the data context.
    /// </summary>
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class PrescriptionOperationTypeAsyncRepository : CropRecordsPCL.Models.OperationType.IPrescriptionOperationTypeAsyncRepository
    {
        /// <summary>
        /// Supplies UserDBInfo; a null context or a null UserDBInfo makes AllEnabled return an
        /// empty list.
        /// </summary>
        private CRDataContext _dbContext;

        public PrescriptionOperationTypeAsyncRepository(CRDataContext dataContext)
        {
            this._dbContext = dataContext;
        }

        public async Task<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties> ConstructAsync()
        {
            throw new NotImplementedException();
        }

        public async Task<bool> SaveAsync(CropRecordsPCL.Models.IPrescriptionOperationTypeProperties obj)
        {
            throw new NotImplementedException();
        }

        public async Task<bool> DeleteAsync(CropRecordsPCL.Models.IPrescriptionOperationTypeProperties obj)
        {
            throw new NotImplementedException();
        }

        public async Task<(bool, CropRecordsPCL.Models.IPrescriptionOperationTypeProperties)> CreateFromAsync(CropRecordsPCL.Models.IPrescriptionOperationTypeProperties instance, bool includeId = false)
        {
            throw new NotImplementedException();
        }

        public async Task<(bool, CropRecordsPCL.Models.IPrescriptionOperationTypeProperties)> UpdateFromAsync(Guid id, CropRecordsPCL.Models.IPrescriptionOperationTypeProperties instance)
        {
            throw new NotImplementedException();
        }

        public async Task<IEnumerable<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties>> BulkUpdateFromAsync(IEnumerable<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties> targets)
        {
            throw new NotImplementedException();
        }

        public async Task<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties> GetAsync(Guid id, bool returnDeleted = false)
        {
            throw new NotImplementedException();
        }

        public async Task<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties> GetByIdAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public IAsyncEnumerable<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A missing context or user database yields an empty list rather than an error. Only
        /// enabled rows not flagged as deleted are returned, ordered by sortorder.
        /// </summary>
        public async Task<IEnumerable<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties>> AllEnabled(CancellationToken? cancellationToken = null)
        {
            var returnVal = new List<CropRecordsPCL.Models.IPrescriptionOperationTypeProperties>();

            if (_dbContext?.UserDBInfo == null)
                return returnVal;

            var dbInfo = _dbContext.UserDBInfo;

            var queryString = @"SELECT * FROM prescriptionoperationtypes 
                       WHERE enabled=1 AND deleted=0 
                       ORDER BY sortorder";

            await using (var connection = new SQLiteConnection(dbInfo.ConnectionString))
            {
                connection.Open();
                await using (var cmd = new SQLiteCommand(queryString, connection))
                {
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var da = new SQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);

                            foreach (System.Data.DataRow dr in dt.Rows)
                            {
                                // Each row becomes a PrescriptionOperationType bound to the same
                                // user database, so the caller can save or delete it later.
                                var pot = new PrescriptionOperationType(_dbContext.UserDBInfo);
                                // The boolean result is not checked; a row that fails to parse is
                                // still added, holding the cleared defaults.
                                pot.LoadFromDataRow(dr);
                                returnVal.Add(pot);
                            }
                            connection.Close();
                        }
                    }
                }
            }

            return returnVal;
        }
    }

    /// <summary>
    /// Schema steps for this table; each one adds SQL text to the caller's list and runs nothing
    /// itself.
    /// </summary>
    public class PrescriptionOperationType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The primary key on the id is what INSERT OR REPLACE in FastInsert2 uses to find a
            // row to replace.
            ChangesToMake.Add(@"CREATE TABLE prescriptionoperationtypes(prescriptionoperationtypeid GUID NOT NULL,name TEXT NOT NULL,enabled INTEGER DEFAULT 1,deleted INTEGER DEFAULT 0,sortorder INTEGER DEFAULT 0,CONSTRAINT prescriptionoperationtypes_pkey PRIMARY KEY (prescriptionoperationtypeid));");
        }

        /// <summary>
        /// Adds sortorder to tables created before that column existed, then sets it to 0 on every
        /// existing row.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE prescriptionoperationtypes ADD COLUMN sortorder INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE prescriptionoperationtypes SET sortorder=0");
        }

        /// <summary>
        /// The ids are written as 16-byte blob literals, so they are matched against the stored raw
        /// value of prescriptionoperationtypeid.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            // Delete garbage types
            ChangesToMake.Add(@"DELETE FROM prescriptionoperationtypes WHERE prescriptionoperationtypeid IN (
                X'A2439FB213FE9848BDC61EEDB6E1FA71',
                X'152F47063E004A42B3F6E5CF5FE73BF7',
                X'0BC7FC895542614B88CF96E37E92DD1A',
                X'839815362EDE6D45A8C55523CE6CD6F2',
                X'1BF2AACB05726B47BBF35F3340A6042D',
                X'D08F21DCE106C6429CC66F8654A76500',
                X'7ADCA248E23F1449B999261CA789A748',
                X'48539CCBEAFA1E4D9B8824BBDFEC3C50',
                X'DCE58ED1D6A0CE479D211E3FDB3DBFDE')");
        }

        /// <summary>
        /// Removes any pending data requests of this type for the device, then saves one new
        /// request with QueueSeq "0" and no errors.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "prescriptionoperationtype", clientDeviceUser.ClientDeviceID);
            var tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tdr.ObjectType = "prescriptionoperationtype";
            tdr.QueueSeq = "0";
            tdr.Errors = false;
            tdr.Save();
        }
    }

    /// <summary>
    /// A plain column holder for bulk writes that skips revision handling and the per-row existence
    /// check.
    /// </summary>
    public class PrescriptionOperationType_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate
    {
        public Guid PrescriptionOperationTypeId = Guid.Empty;
        public string Name = string.Empty;
        public bool Enabled = true;
        public Int64 SortOrder = 0;
        public bool Deleted = false;

        /// <summary>
        /// Bulk callers identify the row by this value, the same key as the table's primary key.
        /// </summary>
        public Guid UniqueRowID => PrescriptionOperationTypeId;

        /// <summary>
        /// With ReuseCommand false, any earlier Cmd1 is disposed and a new command is built with
        /// the statement and five parameters. With ReuseCommand true, Cmd1 must already hold this
        /// statement from an earlier call, because values are set by position only.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cw.Cmd1;

            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }

                cmd = cw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE makes a repeated id overwrite the existing row instead of
                // failing, so the same data can be applied more than once.
                var query = @"INSERT OR REPLACE INTO prescriptionoperationtypes (prescriptionoperationtypeid,name,enabled,deleted,sortorder) VALUES (@prescriptionoperationtypeid,@name,@enabled,@deleted,@sortorder);";

                cmd.CommandText = query;

                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();
                var p5 = cmd.CreateParameter();

                p1.ParameterName = "@prescriptionoperationtypeid";
                p2.ParameterName = "@name";
                p3.ParameterName = "@enabled";
                p4.ParameterName = "@deleted";
                p5.ParameterName = "@sortorder";

                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
                cmd.Parameters.Add(p5);
            }

            // The indices 0 to 4 follow the order the parameters were added above: id, name,
            // enabled, deleted, sortorder.
            cmd.Parameters[0].Value = PrescriptionOperationTypeId;
            cmd.Parameters[1].Value = Name;

            // Booleans are stored as Int64 1 or 0, matching what LoadFromDataRow casts back.
            long enabled = Enabled ? 1 : 0;
            cmd.Parameters[2].Value = enabled;

            long deleted = Deleted ? 1 : 0;
            cmd.Parameters[3].Value = deleted;
            cmd.Parameters[4].Value = SortOrder;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by table name only, so all instances with the default TableName compare equal
        /// and sorting groups rows by table, not by row.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        public string TableName { get; set; } = "prescriptionoperationtypes";
    }

    /// <summary>
    /// Builds sync payloads for revisions of the prescriptionoperationtype object.
    /// </summary>
    [Attribute_SyncObjectName_Revision("prescriptionoperationtype")]
    public class OperationType_Sync : IObj_Sync
    {
        public OperationType_Sync()
        {
            ObjectName = "prescriptionoperationtype";
            ObjectNamePlural = "prescriptionoperationtypes";
            // Version 2 matches the Obj_PrescriptionOperationType_V2 payload built in
            // ToSyncObject.
            LatestVersion = 2;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // Loads the current row for the revision; a soft-deleted row still loads, with Deleted
            // set.
            var pot = new PrescriptionOperationType(revision.DBInfo, revision.RowID);
            // Makes sure the payload carries the revision's RowID even if the load cleared the
            // object.
            pot.PrescriptionOperationTypeId = revision.RowID;
            return ToSyncObject(pot, revision);
        }

        /// <summary>
        /// The id is always copied, but name, enabled and sortorder are copied only when neither
        /// the row nor the revision is deleted; otherwise they keep the V2 object's defaults.
        /// </summary>
        public object ToSyncObject(PrescriptionOperationType operationType, Revision revision)
        {
            object obj = null;

            // Any exception is swallowed, so the caller gets null instead of an exception.
            try
            {
                var pot = new Obj_PrescriptionOperationType_V2();
                pot.PrescriptionOperationTypeId = operationType.PrescriptionOperationTypeId;

                if (!operationType.Deleted && !revision.Deleted)
                {
                    pot.Name = operationType.Name;
                    pot.Enabled = operationType.Enabled;
                    pot.SortOrder = operationType.SortOrder;
                }

                obj = pot;
            }
            catch { }

            return obj;
        }
    }
}
