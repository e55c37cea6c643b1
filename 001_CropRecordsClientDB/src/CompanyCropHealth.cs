/*
 * Maps one row of the companycrophealths table onto properties and keeps it in step with SQLite.
 * Load fills the object from a query by id. Save first looks the id up, then inserts or updates.
 * Delete only sets deleted=1 on the row. Every database step takes a lock on
 * typeof(DatabaseLocker) and opens and closes its own connection from DBInfo.ConnectionString, so
 * DBInfo must be set before any load or save. After each write, DBInfo.CREventSource, when
 * present, is told the row id, its CompanyID and whether it was a Create, Update or Destroy.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsCore;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CompanyCropHealth : BaseRow, CropRecordsPCL.Models.ICompanyCropHealth
    {
        /// <summary>
        /// The primary key is the row's identity.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyCropHealthID;
        }
        /// <summary>
        /// The getter builds a new Company from DBInfo and the current CompanyID on every read. The
        /// setter ignores null, which leaves CompanyID as it was.
        /// </summary>
        public Company Company
        {
            get { return new Company(DBInfo, CompanyID); }
            set { if (value != null) { CompanyID = value.CompanyID; }; }
        }
        public Guid CompanyCropHealthID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CropHealthName { get; set; } = "";
        /// <summary>
        /// The default is the current UTC tick count, so an object created later starts with a
        /// larger value. ClearObject sets a fresh tick again.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public CompanyCropHealth(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row is found, Load resets the fields but keeps this id, so the object can be
        /// filled in and saved as a new row.
        /// </summary>
        public CompanyCropHealth(DBInfo dbinfo, Guid CompanyCropHealthID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(CompanyCropHealthID);
        }
        private void init()
        {
            TableName = "companycrophealths";
            ObjectName = "companycrophealth";
        }

        /// <summary>
        /// Returns true only when a row with this id is found. Guid.Empty skips the query and
        /// returns false. Either way the object ends up carrying the requested id.
        /// </summary>
        public bool Load(Guid CompanyCropHealthIDToLoad)
        {
            bool loadSuccessful = false;
            if (CompanyCropHealthIDToLoad != Guid.Empty)
            {

                const string loadSQL = @"SELECT * FROM companycrophealths WHERE companycrophealthid=@companycrophealthid";

                lock (typeof(DatabaseLocker)) {
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(loadSQL, connection))
                        {
                            command.Parameters.AddWithValue("@companycrophealthid", CompanyCropHealthIDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dataTable = new DataTable();
                                adapter.Fill(dataTable);
                                if ((dataTable != null) && (dataTable.Rows.Count > 0))
                                {
                                    DataRow row = dataTable.Rows[0];
                                    CompanyCropHealthID = CompanyCropHealthIDToLoad;
                                    // A DBNull or malformed companyid turns into a string that new
                                    // Guid cannot parse, so it throws a FormatException.
                                    CompanyID = new Guid(row["companyid"].ToString());
                                    CropHealthName = row["crophealthname"].ToString();
                                    // The unbox needs the column to come back as Int64 (SQLite
                                    // INTEGER). DBNull or any other stored type throws
                                    // InvalidCastException.
                                    SortOrder = (Int64)row["sortorder"];
                                    Int64 deleted;
                                    deleted = (Int64)row["deleted"];
                                    // Any non-zero value counts as deleted, so both 1 and 2 read
                                    // as true.
                                    Deleted = deleted == 0 ? false : true;

                                    ExistsInDatabase = true;
                                    loadSuccessful = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            if (!loadSuccessful)
            {
                //Its a new row? Load defaults. Warning: Don't load a null guid for the primary key if using this class as a factory.
                ClearObject();
                // ClearObject has just wiped the id, and this puts the requested one back. For
                // example, Load(X) on an absent X leaves default fields with CompanyCropHealthID =
                // X.
                CompanyCropHealthID = CompanyCropHealthIDToLoad;
            }
            return loadSuccessful;
        }
        /// <summary>
        /// Resets every column field to its default, with SortOrder set to the current tick.
        /// ExistsInDatabase is left untouched.
        /// </summary>
        private void ClearObject()
        {
            CompanyCropHealthID = Guid.Empty;
            CompanyID = Guid.Empty;
            CropHealthName = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Deleted = false;
        }
        /// <summary>
        /// Writes without calling NewRevision. The sync factory uses this overload when it applies
        /// a received revision, passing the revision it built.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        #region "Save"
        /// <summary>
        /// Adds a new revision through NewRevision before the row is written.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Chooses between insert and update by querying for the id. An empty id throws before any
        /// database access. The lookup and the later write each take the lock separately.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (CompanyCropHealthID == Guid.Empty)
            {
                throw new ArgumentException("CompanyCropHealth has no CompanyID");
            }
            string findSQL = "Select companycrophealthid From companycrophealths WHERE companycrophealthid = @companycrophealthid";

            bool isNew = true;
            lock (typeof(DatabaseLocker)) {
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(findSQL, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@companycrophealthid", CompanyCropHealthID);

                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dataTable = new DataTable();
                            adapter.Fill(dataTable);
                            if ((dataTable != null) && (dataTable.Rows.Count > 0))
                            {
                                isNew = false;
                            }
                        }
                    }
                    connection.Close();
                }
            }
            if (isNew)
            { InsertNew(AddRevision); }
            else
            {
                UpdateSaved(AddRevision);
            }
        }
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is created before the lock is taken and before the UPDATE runs.
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker)) {
                const string updateSQL = @"UPDATE companycrophealths SET companyid=@companyid,crophealthname=@crophealthname,sortorder=@sortorder,deleted=@deleted WHERE companycrophealthid=@companycrophealthid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(updateSQL, connection))
                    {
                        command.Parameters.AddWithValue("@companyid", CompanyID);
                        command.Parameters.AddWithValue("@crophealthname", CropHealthName);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        command.Parameters.AddWithValue("@companycrophealthid", CompanyCropHealthID);
                        // The boolean is stored as 0 or 1, which matches the non-zero test in
                        // Load.
                        Int64 intDeleted = Deleted == false ? 0 : 1;
                        command.Parameters.AddWithValue("@deleted", intDeleted);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // The event is raised while the lock is still held, and its verb is Update.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.CompanyCropHealth_Changed(this.CompanyCropHealthID, this.CompanyID, CREventTypeVerb.Update); }
            }
        }

        /// <summary>
        /// Mirrors UpdateSaved, but runs an INSERT and raises a Create event. SaveObject only
        /// reaches this when the lookup found no row with this id.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker)) {
                const string insertSQL = @"INSERT INTO companycrophealths (companycrophealthid,deleted,companyid,crophealthname,sortorder) VALUES (@companycrophealthid,@deleted,@companyid,@crophealthname,@sortorder);";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(insertSQL, connection))
                    {
                        command.Parameters.AddWithValue("@companyid", CompanyID);
                        command.Parameters.AddWithValue("@crophealthname", CropHealthName);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        command.Parameters.AddWithValue("@companycrophealthid", CompanyCropHealthID);
                        Int64 intDeleted = Deleted == false ? 0 : 1;
                        command.Parameters.AddWithValue("@deleted", intDeleted);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.CompanyCropHealth_Changed(this.CompanyCropHealthID, this.CompanyID, CREventTypeVerb.Create); }
            }
        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Records a deleted revision through NewDeletedRevision before the row is marked.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// A soft delete: the row stays in the table with deleted = 1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            // The keys are copied now because ClearObject below empties them, and the Destroy
            // event still has to report the row that was removed.
            Guid ccroleid = CompanyCropHealthID;
            Guid companyid = CompanyID;

            lock (typeof(DatabaseLocker)) {
                const string deleteSQL = @"Update companycrophealths set deleted = 1 WHERE companycrophealthid=@companycrophealthid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(deleteSQL, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@companycrophealthid", CompanyCropHealthID);
                        command.ExecuteNonQuery();
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            // After ClearObject the in-memory object has empty ids and default fields, but is
            // still flagged Deleted.
            Deleted = true;

            // Unlike Create and Update, this event is raised after the lock has been released.
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.CompanyCropHealth_Changed(ccroleid, companyid, CREventTypeVerb.Destroy); }
        }
        #endregion
    }
}
