/*
 * Maps one row of the companysoilsamplepackages SQLite table to an object that can be loaded,
 * saved and soft-deleted. It also holds a lightweight row type for bulk writes and an
 * event-argument type. Load, the existence check in SaveObject, the update, the insert and Delete
 * each open their own connection inside a lock on typeof(DatabaseLocker), so any other code that
 * locks on that same type waits for them. Save first asks whether the ID already has a row, then
 * takes the update or insert path. Both paths, like Delete, raise a change event through
 * DBInfo.CREventSource when one is set. CompanySoilSamplePackage_FastUpdate instead writes through
 * a command wrapper supplied by the caller, and can reuse one prepared command across several
 * rows.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public class CompanySoilSamplePackage : BaseRow, ICompanySoilSamplePackage
    {
        /// <summary>
        /// Row key handed to BaseRow; it stays Guid.Empty on a new object until SaveObject assigns
        /// a fresh Guid.
        /// </summary>
        public override Guid RowID() { return CompanySoilSamplePackageID; }

        /// <summary>
        /// The getter builds a new Company from CompanyID on every access. The setter ignores null
        /// and leaves CompanyID unchanged in that case.
        /// </summary>
        public Company Company
        {
            get { return new Company(this.DBInfo, this.CompanyID); }
            set { if (value != null) { this.CompanyID = value.CompanyID; } }
        }

        public Guid CompanySoilSamplePackageID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public String SoilSamplePackageName { get; set; } = "";
        /// <summary>
        /// Defaults to DateTime.UtcNow.Ticks, counted in 100-nanosecond units, so objects created
        /// later start with larger values. Load and the sync factory overwrite it with the stored
        /// or received value.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Creates an unsaved object. DBInfo must be valid before any Load, Save or Delete, since
        /// every query reads its ConnectionString.
        /// </summary>
        public CompanySoilSamplePackage(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at construction. If no row matches, the object is cleared but keeps the requested
        /// ID, so a later Save inserts a new row under that same ID.
        /// </summary>
        public CompanySoilSamplePackage(DBInfo dbinfo, Guid CompanySoilSamplePackageID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(CompanySoilSamplePackageID);
        }

        void init()
        {
            this.TableName = "companysoilsamplepackages";
            this.ObjectName = "companysoilsamplepackage";
        }

        public bool Reload()
        {
            return Load(this.CompanySoilSamplePackageID);
        }

        /// <summary>
        /// Returns true only when a row with this ID was found. Guid.Empty skips the query entirely
        /// and is treated as not found.
        /// </summary>
        public bool Load(Guid CompanySoilSamplePackageIDToLoad)
        {
            bool LoadSuccessful = false;

            if (CompanySoilSamplePackageIDToLoad != Guid.Empty)
            {
                String selectString = "SELECT * FROM companysoilsamplepackages WHERE companysoilsamplepackageid=@companysoilsamplepackageid";

                // All of the database work for the lookup happens under the shared lock, from
                // opening the connection to closing it.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        cnn.Open();

                        using (SQLiteCommand cmdSel = new SQLiteCommand(selectString, cnn))
                        {
                            cmdSel.Parameters.AddWithValue("@companysoilsamplepackageid", CompanySoilSamplePackageIDToLoad);
                            using (var dataAdapter = new SRSQLiteDataAdapter(cmdSel, this.TimingLogger))
                            {
                                var dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    // Only Rows[0] is read.
                                    DataRow dr = dataTable.Rows[0];

                                    this.CompanySoilSamplePackageID = CompanySoilSamplePackageIDToLoad;
                                    // companyid must hold Guid text; otherwise the Guid
                                    // constructor throws FormatException, and Load exits without
                                    // reaching the reset below.
                                    this.CompanyID = new Guid(dr["companyid"].ToString());
                                    // A NULL name reads as an empty string, because
                                    // DBNull.ToString() returns "".
                                    this.SoilSamplePackageName = dr["soilsamplepackagename"].ToString();
                                    // SQLite hands integers back as Int64, so the direct (long)
                                    // casts work. A NULL or non-integer value in sortorder or
                                    // deleted throws InvalidCastException.
                                    this.SortOrder = (long)dr["sortorder"];
                                    long lDeleted = (long)dr["deleted"];
                                    // The deleted column is stored as 0 or 1. Any nonzero value,
                                    // for example 1, maps to true.
                                    this.Deleted = (lDeleted != 0) ? true : false;

                                    this.ExistsInDatabase = true;
                                    LoadSuccessful = true;
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }

            // On a miss, the fields return to their defaults but the requested ID is put back. For
            // example, a miss on ID X leaves a blank object with ID X, while Guid.Empty leaves it
            // fully blank.
            if (LoadSuccessful == false)
            {
                ClearObject();
                this.CompanySoilSamplePackageID = CompanySoilSamplePackageIDToLoad;
            }

            return LoadSuccessful;
        }

        /// <summary>
        /// Restores the same defaults as the field initializers, with SortOrder read from the clock
        /// again. ExistsInDatabase is not touched here.
        /// </summary>
        private void ClearObject()
        {
            this.CompanySoilSamplePackageID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.SoilSamplePackageName = "";
            this.SortOrder = DateTime.UtcNow.Ticks;
            this.Deleted = false;
        }

        /// <summary>
        /// Writes through SaveObject(false), so NewRevision is not called. The sync factory uses
        /// this overload for data that arrived with its own revision.
        /// </summary>
        public void Save(Revision revision)
        {
            this.SaveObject(false);
        }

        /// <summary>
        /// Local-edit path: calls NewRevision before the row is written.
        /// </summary>
        public void Save()
        {
            this.SaveObject(true);
        }

        /// <summary>
        /// Chooses between insert and update by querying for the ID. A new object gets a fresh
        /// Guid, finds no row and goes to InsertNew; a loaded object finds its row and goes to
        /// UpdateSaved. The lock is released after the check, and the chosen write takes it again.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // The ID is assigned here, so callers that read CompanySoilSamplePackageID after Save
            // see the new value.
            if (this.CompanySoilSamplePackageID == Guid.Empty) { this.CompanySoilSamplePackageID = Guid.NewGuid(); }

            bool bNeedsUpdating = false;
            lock (typeof(DatabaseLocker))
            {
                String SelString = "Select companysoilsamplepackageid From companysoilsamplepackages WHERE companysoilsamplepackageid = @companysoilsamplepackageid";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmdSel = new SQLiteCommand(SelString, cnn))
                    {
                        cnn.Open();

                        cmdSel.Parameters.AddWithValue("@companysoilsamplepackageid", this.CompanySoilSamplePackageID);
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmdSel, this.TimingLogger))
                        {
                            var dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                bNeedsUpdating = true;
                            }
                        }
                        cnn.Close();
                    }
                }
            }

            if (bNeedsUpdating)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        private void UpdateSaved(bool AddRevision)
        {
            // NewRevision runs before the UPDATE. If the UPDATE then throws, the revision call has
            // already taken place.
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                String updateString = "UPDATE companysoilsamplepackages SET companyid=@companyid,soilsamplepackagename=@soilsamplepackagename,sortorder=@sortorder,deleted=@deleted WHERE companysoilsamplepackageid=@companysoilsamplepackageid;";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmdUpdate = new SQLiteCommand(updateString, cnn))
                    {
                        cmdUpdate.Parameters.AddWithValue("@companyid", this.CompanyID);
                        cmdUpdate.Parameters.AddWithValue("@soilsamplepackagename", this.SoilSamplePackageName);
                        cmdUpdate.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmdUpdate.Parameters.AddWithValue("@companysoilsamplepackageid", this.CompanySoilSamplePackageID);

                        // Booleans are stored as 0 or 1 integers, matching how Load reads the
                        // deleted column back.
                        long iDeleted = (this.Deleted != false) ? 1 : 0;
                        cmdUpdate.Parameters.AddWithValue("@deleted", iDeleted);

                        cmdUpdate.ExecuteNonQuery();
                    }
                    cnn.Close();
                }

                this.ExistsInDatabase = true;
                // The event fires after the write and while the lock is still held, so handlers
                // run inside the lock.
                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.CompanySoilSamplePackage_Changed(this.CompanySoilSamplePackageID, this.CompanyID, this.SoilSamplePackageName, CREventTypeVerb.Update); }
            }
        }

        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // Writes every column, including deleted, so a row saved already marked deleted
                // lands with deleted = 1.
                String insertString = "INSERT INTO companysoilsamplepackages (companysoilsamplepackageid,deleted,companyid,soilsamplepackagename,sortorder) VALUES (@companysoilsamplepackageid,@deleted,@companyid,@soilsamplepackagename,@sortorder);";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmdInsert = new SQLiteCommand(insertString, cnn))
                    {
                        cmdInsert.Parameters.AddWithValue("@companyid", this.CompanyID);
                        cmdInsert.Parameters.AddWithValue("@soilsamplepackagename", this.SoilSamplePackageName);
                        cmdInsert.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmdInsert.Parameters.AddWithValue("@companysoilsamplepackageid", this.CompanySoilSamplePackageID);

                        long iDeleted = (this.Deleted != false) ? 1 : 0;
                        cmdInsert.Parameters.AddWithValue("@deleted", iDeleted);

                        cmdInsert.ExecuteNonQuery();
                    }
                    cnn.Close();
                }

                this.ExistsInDatabase = true;
                // Same event as the update path, but with the Create verb.
                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.CompanySoilSamplePackage_Changed(this.CompanySoilSamplePackageID, this.CompanyID, this.SoilSamplePackageName, CREventTypeVerb.Create); }
            }
        }

        public void Delete()
        {
            this.Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted = 1 and keeps the row, then clears this object. Passing false
        /// skips NewDeletedRevision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }

            // The ID and CompanyID are copied first, because ClearObject wipes both before the
            // Destroy event is raised.
            Guid RowIDTemp = this.CompanySoilSamplePackageID;
            Guid GroupIDtemp = this.CompanyID;

            lock (typeof(DatabaseLocker))
            {
                String updateString = "Update companysoilsamplepackages set deleted = 1 WHERE companysoilsamplepackageid=@companysoilsamplepackageid";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmdUpdate = new SQLiteCommand(updateString, cnn))
                    {
                        cnn.Open();
                        cmdUpdate.Parameters.AddWithValue("@companysoilsamplepackageid", this.CompanySoilSamplePackageID);

                        cmdUpdate.ExecuteNonQuery();
                        // After this, the object holds empty IDs and default values. The Deleted
                        // flag set below is the only trace of the deletion left on it.
                        ClearObject();
                    }
                    cnn.Close();
                }
            }

            this.Deleted = true;
            // The Destroy event carries an empty name instead of the package name.
            if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.CompanySoilSamplePackage_Changed(RowIDTemp, GroupIDtemp, "", CREventTypeVerb.Destroy); }
        }

    }

    /// <summary>
    /// Plain data carrier for bulk writes. It has no DBInfo and takes no lock, and it writes only
    /// through the command wrapper passed to FastInsert2.
    /// </summary>
    public class CompanySoilSamplePackage_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID
        {
            get { return this.CompanySoilSamplePackageID; }
        }

        /// <summary>
        /// Also the sort key used by CompareTo, so sorting a list of fast updates groups rows of
        /// the same table together.
        /// </summary>
        public string TableName
        {
            get { return this._TableName; }
            set { this._TableName = value; }
        }
        private string _TableName = "companysoilsamplepackages";

        public Guid CompanySoilSamplePackageID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public String SoilSamplePackageName = "";
        public long SortOrder = DateTime.UtcNow.Ticks;
        public bool Deleted;

        /// <summary>
        /// With ReuseCommand false, replaces Cmd1 on the wrapper's connection with a fresh command
        /// carrying this table's INSERT OR REPLACE and five parameters. With true, it uses Cmd1 as
        /// it stands and only rebinds the values, so the previous call must have prepared this same
        /// table's statement.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmdWrap = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmdInsert = cmdWrap.Cmd1;

            if (ReuseCommand == false)
            {
                if (cmdWrap.Cmd1 == null)
                {
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one takes its place on the wrapper.
                    cmdWrap.Cmd1.Dispose();
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                cmdInsert = cmdWrap.Cmd1;
                cmdInsert.Parameters.Clear();

                #region "SQL Statement"
                // INSERT OR REPLACE turns the write into an upsert: a row that conflicts on a
                // unique or primary key is replaced. One statement therefore serves both new and
                // changed rows.
                string insertString = "INSERT OR REPLACE INTO companysoilsamplepackages (companysoilsamplepackageid,deleted,companyid,soilsamplepackagename,sortorder) VALUES (@companysoilsamplepackageid,@deleted,@companyid,@soilsamplepackagename,@sortorder);";

                cmdInsert.CommandText = insertString;

                var ParamCompanySoilSamplePackageID = cmdInsert.CreateParameter();
                var ParamDeleted = cmdInsert.CreateParameter();
                var ParamCompanyID = cmdInsert.CreateParameter();
                var ParamSoilSamplePackageName = cmdInsert.CreateParameter();
                var ParamSortOrder = cmdInsert.CreateParameter();

                ParamCompanySoilSamplePackageID.ParameterName = "@companysoilsamplepackageid";
                ParamDeleted.ParameterName = "@deleted";
                ParamCompanyID.ParameterName = "@companyid";
                ParamSoilSamplePackageName.ParameterName = "@soilsamplepackagename";
                ParamSortOrder.ParameterName = "@sortorder";

                // The add order matters, because the values below are bound by index 0 to 4 and
                // not by name.
                cmdInsert.Parameters.Add(ParamCompanySoilSamplePackageID);
                cmdInsert.Parameters.Add(ParamDeleted);
                cmdInsert.Parameters.Add(ParamCompanyID);
                cmdInsert.Parameters.Add(ParamSoilSamplePackageName);
                cmdInsert.Parameters.Add(ParamSortOrder);

                #endregion
            }

            cmdInsert.Parameters[0].Value = this.CompanySoilSamplePackageID;
            long iDeleted = (this.Deleted != false) ? 1 : 0; ;
            cmdInsert.Parameters[1].Value = iDeleted;
            cmdInsert.Parameters[2].Value = this.CompanyID;
            cmdInsert.Parameters[3].Value = this.SoilSamplePackageName;
            cmdInsert.Parameters[4].Value = this.SortOrder;

            cmdInsert.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by table name only, using a logical string comparer, so two rows of the same
        /// table compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

    }

    /// <summary>
    /// Holds the ID, company ID and name of a package, the same three values the row class passes
    /// to CREventSource.
    /// </summary>
    public class CompanySoilSamplePackage_EventArgs : CR_EventArgs
    {
        public Guid CompanySoilSamplePackageID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public String SoilSamplePackageName = "";
    }
}
