/*
 * Stores rows of the sprayreports table. SprayReport loads one row by id, and it saves through the
 * same INSERT OR REPLACE that SprayReport_FastUpdate uses: ToFastUpdate copies the fields, then
 * AddParameters binds them. Deleting is a soft delete that sets deleted=1. The Save variants
 * differ only in whether NewRevision is called before the write. Dates are stored as tick counts
 * and rebuilt with new DateTime(ticks). Each database method opens its own connection and logs
 * exceptions rather than throwing them.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One row of the sprayreports table.
    /// </summary>
    public class SprayReport : ReportBaseRow, ISprayReport
    {
        /// <summary>
        /// Stays Guid.Empty until Load finds a row or SaveObject assigns an id.
        /// </summary>
        override public Guid RowID()
        {
            return SprayReportID;
        }
        public Guid SprayReportID { get; set; } = Guid.Empty;
        public int Issued { get; set; }
        public DateTime SprayReportDate { get; set; } = DateTime.MinValue;
        public string SprayReportPath { get; set; } = "";
        public int SprayReportStatus { get; set; }
        public string HerbicideUsedReportPath { get; set; } = "";
        public int HerbicideUsedReportStatus { get; set; }
        public DateTime HerbicideUsedReportDate { get; set; } = DateTime.MinValue;
        public string HerbicideSummaryReportPath { get; set; } = "";
        public int HerbicideSummaryReportStatus { get; set; }
        public DateTime HerbicideSummaryReportDate { get; set; } = DateTime.MinValue;
        public Guid CreatedByFarmContactID { get; set; } = Guid.Empty;

        /// <summary>
        /// Not kept in the local sprayreports table.
        /// </summary>
        public bool Printed { get; set; }
        /// <summary>
        /// Like Printed, it is neither written by InsertSQL nor read by LoadFromDataRow.
        /// </summary>
        public bool ReleasedToWeb { get; set; }

        /// <summary>
        /// Each get builds a new FarmContact from the stored id. Setting null stores Guid.Empty.
        /// </summary>
        public IFarmContact ICreatedByFarmContact
        {
            get { return new FarmContact(DBInfo, CreatedByFarmContactID); }
            set { CreatedByFarmContactID = value == null ? Guid.Empty : value.FarmContactID; }
        }

        /// <summary>
        /// Each get builds a new Farm_Desktop from FarmID. Setting null stores Guid.Empty.
        /// </summary>
        public IFarm IFarm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set { FarmID = value == null ? Guid.Empty : value.FarmID; }
        }

        /// <summary>
        /// Sets TableName and ObjectName before DBInfo, and touches no database.
        /// </summary>
        public SprayReport(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public SprayReport(DBInfo dbinfo, Guid SprayReportIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            // The result is not checked. When the id is not found, SprayReportID stays Guid.Empty,
            // so a later Save creates a new row with a fresh GUID instead of one under the
            // requested id.
            Load(SprayReportIDToLoad);
        }

        void init()
        {
            TableName = "sprayreports";
            ObjectName = "sprayreport";
        }

        /// <summary>
        /// Records a new revision before writing.
        /// </summary>
        public override bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Writes the row without recording a new revision.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// A new row with an empty ID gets a fresh GUID; the row is inserted or replaced.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (SprayReportID == Guid.Empty)
                {
                    SprayReportID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SprayReport_FastUpdate.InsertSQL, cnn))
                    {
                        // Binds a snapshot of the current properties taken by ToFastUpdate.
                        SprayReport_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// Copies every column InsertSQL writes. Printed and ReleasedToWeb are not copied.
        /// </summary>
        public SprayReport_FastUpdate ToFastUpdate()
        {
            return new SprayReport_FastUpdate()
            {
                SprayReportID = SprayReportID,
                FarmID = FarmID,
                Issued = Issued,
                SprayReportDate = SprayReportDate,
                SprayReportPath = SprayReportPath,
                SprayReportStatus = SprayReportStatus,
                Description = Description,
                HerbicideUsedReportPath = HerbicideUsedReportPath,
                HerbicideUsedReportStatus = HerbicideUsedReportStatus,
                HerbicideUsedReportDate = HerbicideUsedReportDate,
                HerbicideSummaryReportPath = HerbicideSummaryReportPath,
                HerbicideSummaryReportStatus = HerbicideSummaryReportStatus,
                HerbicideSummaryReportDate = HerbicideSummaryReportDate,
                CreatedByFarmContactID = CreatedByFarmContactID,
                Deleted = Deleted
            };
        }

        /// <summary>
        /// With an empty SprayReportID, Load returns false without querying.
        /// </summary>
        public bool Reload()
        {
            return Load(SprayReportID);
        }

        /// <summary>
        /// Returns true only when a row with this id exists. An empty id, no match or an exception
        /// all return false and leave the properties unchanged.
        /// </summary>
        public bool Load(Guid SprayReportIDToLoad)
        {
            bool Result = false;
            try
            {
                if (SprayReportIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM sprayreports WHERE sprayreportid=@sprayreportid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@sprayreportid", SprayReportIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    if (tab.Rows.Count > 0)
                                    {
                                        LoadFromDataRow(tab.Rows[0]);
                                        Result = true;
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// Every column except deleted is optional: a missing or NULL column gives Guid.Empty, 0,
        /// an empty string, or default(DateTime), which is DateTime.MinValue. Dates are read from
        /// ticks; for example, a stored 0 gives 0001-01-01, which is how a default date written by
        /// AddParameters comes back.
        /// </summary>
        public void LoadFromDataRow(DataRow row)
        {
            SprayReportID = row.Table.Columns.Contains("sprayreportid") && row["sprayreportid"] != DBNull.Value ? new Guid(row["sprayreportid"].ToString()) : Guid.Empty;
            FarmID = row.Table.Columns.Contains("farmid") && row["farmid"] != DBNull.Value ? new Guid(row["farmid"].ToString()) : Guid.Empty;
            Issued = row.Table.Columns.Contains("issued") && row["issued"] != DBNull.Value ? Convert.ToInt32(row["issued"]) : default;
            // new DateTime(ticks) yields an Unspecified Kind, so the Kind of the saved date is not
            // restored.
            SprayReportDate = row.Table.Columns.Contains("sprayreportdate") && row["sprayreportdate"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["sprayreportdate"])) : default;
            SprayReportPath = row.Table.Columns.Contains("sprayreportpath") && row["sprayreportpath"] != DBNull.Value ? row["sprayreportpath"].ToString() : "";
            SprayReportStatus = row.Table.Columns.Contains("sprayreportstatus") && row["sprayreportstatus"] != DBNull.Value ? Convert.ToInt32(row["sprayreportstatus"]) : default;
            Description = row.Table.Columns.Contains("description") && row["description"] != DBNull.Value ? row["description"].ToString() : "";
            HerbicideUsedReportPath = row.Table.Columns.Contains("herbicideusedreportpath") && row["herbicideusedreportpath"] != DBNull.Value ? row["herbicideusedreportpath"].ToString() : "";
            HerbicideUsedReportStatus = row.Table.Columns.Contains("herbicideusedreportstatus") && row["herbicideusedreportstatus"] != DBNull.Value ? Convert.ToInt32(row["herbicideusedreportstatus"]) : default;
            HerbicideUsedReportDate = row.Table.Columns.Contains("herbicideusedreportdate") && row["herbicideusedreportdate"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["herbicideusedreportdate"])) : default;
            HerbicideSummaryReportPath = row.Table.Columns.Contains("herbicidesummaryreportpath") && row["herbicidesummaryreportpath"] != DBNull.Value ? row["herbicidesummaryreportpath"].ToString() : "";
            HerbicideSummaryReportStatus = row.Table.Columns.Contains("herbicidesummaryreportstatus") && row["herbicidesummaryreportstatus"] != DBNull.Value ? Convert.ToInt32(row["herbicidesummaryreportstatus"]) : default;
            HerbicideSummaryReportDate = row.Table.Columns.Contains("herbicidesummaryreportdate") && row["herbicidesummaryreportdate"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["herbicidesummaryreportdate"])) : default;
            CreatedByFarmContactID = row.Table.Columns.Contains("createdbyfarmcontactid") && row["createdbyfarmcontactid"] != DBNull.Value ? new Guid(row["createdbyfarmcontactid"].ToString()) : Guid.Empty;
            // Unlike the other columns, deleted must be present and non-null, or the read throws.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Returns Deleted, which the update sets only on success, so a failed delete returns the
        /// earlier value.
        /// </summary>
        public override bool Delete()
        {
            Delete(true);
            return Deleted;
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1 so the deletion can sync.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE sprayreports SET deleted=1 WHERE sprayreportid=@sprayreportid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@sprayreportid", SprayReportID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                Deleted = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A sprayreports row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class SprayReport_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Shared with SprayReport.SaveObject. It writes 15 columns, whose parameter names must
        /// match AddParameters.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO sprayreports (sprayreportid,farmid,issued,sprayreportdate,sprayreportpath,sprayreportstatus,description,herbicideusedreportpath,herbicideusedreportstatus,herbicideusedreportdate,herbicidesummaryreportpath,herbicidesummaryreportstatus,herbicidesummaryreportdate,createdbyfarmcontactid,deleted) VALUES (@sprayreportid,@farmid,@issued,@sprayreportdate,@sprayreportpath,@sprayreportstatus,@description,@herbicideusedreportpath,@herbicideusedreportstatus,@herbicideusedreportdate,@herbicidesummaryreportpath,@herbicidesummaryreportstatus,@herbicidesummaryreportdate,@createdbyfarmcontactid,@deleted);";

        public string TableName { get; set; } = "sprayreports";
        public Guid UniqueRowID { get { return SprayReportID; } }
        public Guid SprayReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public int Issued;
        public DateTime SprayReportDate = DateTime.MinValue;
        public string SprayReportPath = "";
        public int SprayReportStatus;
        public string Description = "";
        public string HerbicideUsedReportPath = "";
        public int HerbicideUsedReportStatus;
        public DateTime HerbicideUsedReportDate = DateTime.MinValue;
        public string HerbicideSummaryReportPath = "";
        public int HerbicideSummaryReportStatus;
        public DateTime HerbicideSummaryReportDate = DateTime.MinValue;
        public Guid CreatedByFarmContactID = Guid.Empty;
        public bool Deleted;

        /// <summary>
        /// Clears old parameters first so a reused command sends only this row's values. Dates are
        /// bound as Ticks to match LoadFromDataRow, null strings as empty strings, and Deleted as
        /// 1L or 0L.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, SprayReport_FastUpdate row)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@sprayreportid", row.SprayReportID);
            cmd.Parameters.AddWithValue("@farmid", row.FarmID);
            cmd.Parameters.AddWithValue("@issued", row.Issued);
            cmd.Parameters.AddWithValue("@sprayreportdate", row.SprayReportDate.Ticks);
            cmd.Parameters.AddWithValue("@sprayreportpath", row.SprayReportPath ?? "");
            cmd.Parameters.AddWithValue("@sprayreportstatus", row.SprayReportStatus);
            cmd.Parameters.AddWithValue("@description", row.Description ?? "");
            cmd.Parameters.AddWithValue("@herbicideusedreportpath", row.HerbicideUsedReportPath ?? "");
            cmd.Parameters.AddWithValue("@herbicideusedreportstatus", row.HerbicideUsedReportStatus);
            cmd.Parameters.AddWithValue("@herbicideusedreportdate", row.HerbicideUsedReportDate.Ticks);
            cmd.Parameters.AddWithValue("@herbicidesummaryreportpath", row.HerbicideSummaryReportPath ?? "");
            cmd.Parameters.AddWithValue("@herbicidesummaryreportstatus", row.HerbicideSummaryReportStatus);
            cmd.Parameters.AddWithValue("@herbicidesummaryreportdate", row.HerbicideSummaryReportDate.Ticks);
            cmd.Parameters.AddWithValue("@createdbyfarmcontactid", row.CreatedByFarmContactID);
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand false, it disposes the previous Cmd1 and builds a new one holding
        /// InsertSQL. With true, it assumes Cmd1 already holds InsertSQL, so the first row of a run
        /// must pass false.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            AddParameters(wrapper.Cmd1, this);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName, so every spray report row gives the same comparison key.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class SprayReport_EventArgs : CR_EventArgs
    {
        public Guid SprayReportID = Guid.Empty;
    }
}
