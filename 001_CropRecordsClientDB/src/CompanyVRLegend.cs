/*
 * Maps one row of the companyvrlegends table to an object that can be loaded, saved and
 * soft-deleted. The legend is kept as a string in LegendData and exposed as a parsed
 * VariableRateLegend_Data_V1 through LegendDataObject. Load, the existence check in SaveObject,
 * the update, the insert and Delete each open a new connection inside a lock on
 * typeof(DatabaseLocker). SaveObject checks whether the ID exists and then updates or inserts, and
 * each write raises a change event through DBInfo.CREventSource when one is set.
 * CompanyVRLegend_FastUpdate writes the same four columns through a shared command wrapper with
 * INSERT OR REPLACE.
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
    /// <summary>
    /// Stores four columns: ID, company, legend text and the deleted flag. There is no sort column.
    /// </summary>
    public class CompanyVRLegend : BaseRow, ICompanyVRLegend, ICompanyVRLegendProperties
    {
        public override Guid RowID() { return CompanyVRLegendID; }

        /// <summary>
        /// The getter builds a new Company from CompanyID on each access. The setter ignores null.
        /// </summary>
        public Company Company
        {
            get { return new Company(this.DBInfo, this.CompanyID); }
            set { if (value != null) { this.CompanyID = value.CompanyID; } }
        }

        /// <summary>
        /// Parses LegendData on every get, so editing the returned object leaves LegendData
        /// unchanged until the object is assigned back. The setter stores value.ToString() and
        /// needs a non-null value.
        /// </summary>
        public VariableRateLegend_Data_V1 LegendDataObject
        {
            get { return VariableRateLegend_Data_V1.Load(LegendData); }
            set { LegendData = value.ToString(); }
        }

        public Guid CompanyVRLegendID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public String LegendData { get; set; } = "";

        public CompanyVRLegend(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at construction. On a miss, the ID is kept, so a later Save inserts under it.
        /// </summary>
        public CompanyVRLegend(DBInfo dbinfo, Guid CompanyVRLegendID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(CompanyVRLegendID);
        }

        void init()
        {
            this.TableName = "companyvrlegends";
            this.ObjectName = "companyvrlegend";
        }

        public bool Reload()
        {
            return Load(this.CompanyVRLegendID);
        }

        /// <summary>
        /// Returns true only when a row matched. Guid.Empty skips the query and counts as not
        /// found.
        /// </summary>
        public bool Load(Guid CompanyVRLegendIDToLoad)
        {
            bool LoadSuccessful = false;

            if (CompanyVRLegendIDToLoad != Guid.Empty)
            {
                String selectString = "SELECT * FROM companyvrlegends WHERE companyvrlegendid=@companyvrlegendid";

                // The shared lock covers the whole lookup, from opening the connection to closing
                // it.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        cnn.Open();

                        using (SQLiteCommand cmdSel = new SQLiteCommand(selectString, cnn))
                        {
                            cmdSel.Parameters.AddWithValue("@companyvrlegendid", CompanyVRLegendIDToLoad);
                            using (var dataAdapter = new SRSQLiteDataAdapter(cmdSel, this.TimingLogger))
                            {
                                var dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    DataRow dr = dataTable.Rows[0];

                                    this.CompanyVRLegendID = CompanyVRLegendIDToLoad;
                                    // companyid must be Guid text, or the Guid constructor throws
                                    // FormatException and Load exits before the reset below.
                                    this.CompanyID = new Guid(dr["companyid"].ToString());
                                    // A NULL legenddata reads as "", because DBNull.ToString()
                                    // returns an empty string.
                                    this.LegendData = dr["legenddata"].ToString();
                                    // SQLite returns integers as Int64, so the cast works for 0 or
                                    // 1. A NULL value throws InvalidCastException.
                                    long lDeleted = (long)dr["deleted"];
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

            // On a miss, the fields are cleared and the requested ID is restored. For example,
            // Load(X) with no row leaves ID X, CompanyID empty and LegendData "".
            if (LoadSuccessful == false)
            {
                ClearObject();
                this.CompanyVRLegendID = CompanyVRLegendIDToLoad;
            }

            return LoadSuccessful;
        }

        /// <summary>
        /// ExistsInDatabase is left as it was.
        /// </summary>
        private void ClearObject()
        {
            this.CompanyVRLegendID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.LegendData = "";
            this.Deleted = false;
        }

        /// <summary>
        /// Calls SaveObject(false), so NewRevision is skipped.
        /// </summary>
        public void Save(Revision revision)
        {
            this.SaveObject(false);
        }

        /// <summary>
        /// Calls SaveObject(true), so NewRevision runs before the write.
        /// </summary>
        public void Save()
        {
            this.SaveObject(true);
        }

        /// <summary>
        /// A fresh Guid is assigned when the ID is empty. The select then picks the path: a found
        /// row leads to UpdateSaved, no row leads to InsertNew. The check and the write take the
        /// lock separately.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (this.CompanyVRLegendID == Guid.Empty) { this.CompanyVRLegendID = Guid.NewGuid(); }

            bool bNeedsUpdating = false;
            lock (typeof(DatabaseLocker))
            {
                String SelString = "Select companyvrlegendid From companyvrlegends WHERE companyvrlegendid = @companyvrlegendid";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmdSel = new SQLiteCommand(SelString, cnn))
                    {
                        cnn.Open();

                        cmdSel.Parameters.AddWithValue("@companyvrlegendid", this.CompanyVRLegendID);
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
            // NewRevision runs before the UPDATE is executed.
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                String updateString = "UPDATE companyvrlegends SET companyid=@companyid,legenddata=@legenddata,deleted=@deleted WHERE companyvrlegendid=@companyvrlegendid;";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmdUpdate = new SQLiteCommand(updateString, cnn))
                    {
                        cmdUpdate.Parameters.AddWithValue("@companyid", this.CompanyID);
                        cmdUpdate.Parameters.AddWithValue("@legenddata", this.LegendData);
                        cmdUpdate.Parameters.AddWithValue("@companyvrlegendid", this.CompanyVRLegendID);

                        // Deleted is written as 0 or 1, matching the integer Load expects.
                        long iDeleted = (this.Deleted != false) ? 1 : 0;
                        cmdUpdate.Parameters.AddWithValue("@deleted", iDeleted);

                        cmdUpdate.ExecuteNonQuery();
                    }
                    cnn.Close();
                }

                this.ExistsInDatabase = true;
                // The event passes the full LegendData string as its third value and runs while
                // the lock is held.
                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.CompanyVRLegend_Changed(this.CompanyVRLegendID, this.CompanyID, this.LegendData, CREventTypeVerb.Update); }
            }
        }

        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // Includes deleted, so a legend saved already flagged deleted is inserted with
                // deleted = 1.
                String insertString = "INSERT INTO companyvrlegends (companyvrlegendid,deleted,companyid,legenddata) VALUES (@companyvrlegendid,@deleted,@companyid,@legenddata);";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    cnn.Open();

                    using (SQLiteCommand cmdInsert = new SQLiteCommand(insertString, cnn))
                    {
                        cmdInsert.Parameters.AddWithValue("@companyid", this.CompanyID);
                        cmdInsert.Parameters.AddWithValue("@legenddata", this.LegendData);
                        cmdInsert.Parameters.AddWithValue("@companyvrlegendid", this.CompanyVRLegendID);

                        long iDeleted = (this.Deleted != false) ? 1 : 0;
                        cmdInsert.Parameters.AddWithValue("@deleted", iDeleted);

                        cmdInsert.ExecuteNonQuery();
                    }
                    cnn.Close();
                }

                this.ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.CompanyVRLegend_Changed(this.CompanyVRLegendID, this.CompanyID, this.LegendData, CREventTypeVerb.Create); }
            }
        }

        public void Delete()
        {
            this.Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays with deleted = 1 and this object is cleared. Passing false
        /// skips NewDeletedRevision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }

            Guid RowIDTemp = this.CompanyVRLegendID;
            Guid GroupIDtemp = this.CompanyID;
            // All three values are captured before ClearObject wipes them, so the Destroy event
            // still reports the legend text.
            string NameTemp = this.LegendData;

            lock (typeof(DatabaseLocker))
            {
                String updateString = "Update companyvrlegends set deleted = 1 WHERE companyvrlegendid=@companyvrlegendid";

                using (SQLiteConnection cnn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmdUpdate = new SQLiteCommand(updateString, cnn))
                    {
                        cnn.Open();
                        cmdUpdate.Parameters.AddWithValue("@companyvrlegendid", this.CompanyVRLegendID);

                        cmdUpdate.ExecuteNonQuery();
                        // Leaves the object with empty IDs and an empty LegendData; only the
                        // Deleted flag set below marks the deletion.
                        ClearObject();
                    }
                    cnn.Close();
                }
            }

            this.Deleted = true;
            if (this.DBInfo.CREventSource != null) { this.DBInfo.CREventSource.CompanyVRLegend_Changed(RowIDTemp, GroupIDtemp, NameTemp, CREventTypeVerb.Destroy); }
        }

    }

    /// <summary>
    /// Data carrier for bulk writes through a caller's command wrapper. It takes no lock and has no
    /// DBInfo.
    /// </summary>
    public class CompanyVRLegend_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID
        {
            get { return this.CompanyVRLegendID; }
        }

        public string TableName
        {
            get { return this._TableName; }
            set { this._TableName = value; }
        }
        private string _TableName = "companyvrlegends";

        public Guid CompanyVRLegendID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public String LegendData = "";
        public bool Deleted;

        /// <summary>
        /// With ReuseCommand false, Cmd1 is replaced by a new command with this table's statement
        /// and four parameters. With true, Cmd1 is reused and only the values change, which assumes
        /// the previous call prepared this table's statement.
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
                    cmdWrap.Cmd1.Dispose();
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                cmdInsert = cmdWrap.Cmd1;
                cmdInsert.Parameters.Clear();

                #region "SQL Statement"
                // INSERT OR REPLACE replaces any row that conflicts on a unique or primary key, so
                // new and changed legends share this one statement.
                string insertString = "INSERT OR REPLACE INTO companyvrlegends (companyvrlegendid,deleted,companyid,legenddata) VALUES (@companyvrlegendid,@deleted,@companyid,@legenddata);";

                cmdInsert.CommandText = insertString;

                var ParamCompanyVRLegendID = cmdInsert.CreateParameter();
                var ParamDeleted = cmdInsert.CreateParameter();
                var ParamCompanyID = cmdInsert.CreateParameter();
                var ParamLegendData = cmdInsert.CreateParameter();

                ParamCompanyVRLegendID.ParameterName = "@companyvrlegendid";
                ParamDeleted.ParameterName = "@deleted";
                ParamCompanyID.ParameterName = "@companyid";
                ParamLegendData.ParameterName = "@legenddata";

                // The values are later bound by index 0 to 3, so this add order must match.
                cmdInsert.Parameters.Add(ParamCompanyVRLegendID);
                cmdInsert.Parameters.Add(ParamDeleted);
                cmdInsert.Parameters.Add(ParamCompanyID);
                cmdInsert.Parameters.Add(ParamLegendData);

                #endregion
            }

            cmdInsert.Parameters[0].Value = this.CompanyVRLegendID;
            long iDeleted = (this.Deleted != false) ? 1 : 0; ;
            cmdInsert.Parameters[1].Value = iDeleted;
            cmdInsert.Parameters[2].Value = this.CompanyID;
            cmdInsert.Parameters[3].Value = this.LegendData;

            cmdInsert.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders by TableName alone, grouping rows of one table together when a list is sorted.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

    }

    /// <summary>
    /// Holds the same three values the row class passes to CompanyVRLegend_Changed: ID, company ID
    /// and legend text.
    /// </summary>
    public class CompanyVRLegend_EventArgs : CR_EventArgs
    {
        public Guid CompanyVRLegendID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public String LegendData = "";
    }
}
