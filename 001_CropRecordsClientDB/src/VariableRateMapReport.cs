/*
 * Maps one variable rate map report to and from a SQLite row. Load and LoadFromDataRow read it.
 * SaveObject and the bulk FastInsert2 share InsertSQL and AddParameters. Delete only flags the
 * row. Plain Save and Delete raise no event; the overloads that take a source screen raise a
 * change event with the farm ID and that screen after a successful write. ReportDate is kept in
 * the table as a tick count. SaveObject, Load and Delete(bool) catch and log any exception and
 * return false.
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
    /// One row of the variableratemapreports table.
    /// </summary>
    public class VariableRateMapReport : BaseRow, IVariableRateMapReport
    {
        /// <summary>
        /// Gives BaseRow the primary key; it is Guid.Empty until a save or a load assigns one.
        /// </summary>
        override public Guid RowID()
        {
            return VariableRateMapReportID;
        }
        public Guid VariableRateMapReportID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid LogoFileReferenceID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// Each get builds a new Farm_Desktop from FarmID, so repeated reads give separate objects.
        /// Setting null clears FarmID to Guid.Empty.
        /// </summary>
        public Farm_Desktop Farm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set { FarmID = value == null ? Guid.Empty : value.FarmID; }
        }

        /// <summary>
        /// The interface-typed twin of Farm; both read and write the same FarmID.
        /// </summary>
        public IFarm IFarm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set { FarmID = value == null ? Guid.Empty : value.FarmID; }
        }

        /// <summary>
        /// Built anew from FarmContactID on every read.
        /// </summary>
        public FarmContact FarmContact
        {
            get { return new FarmContact(DBInfo, FarmContactID); }
        }

        /// <summary>
        /// Fetched from VariableRateMapReport_Manager on each call; nothing is cached.
        /// </summary>
        public List<IVariableRateMapReportPrescription> IVariableRateMapReportPrescriptions()
        {
            return VariableRateMapReport_Manager.VariableRateMapReportPrescriptions(this).Cast<IVariableRateMapReportPrescription>().ToList();
        }
        /// <summary>
        /// DateTime.MinValue has 0 ticks, so an unset date is stored as 0.
        /// </summary>
        public DateTime ReportDate { get; set; } = DateTime.MinValue;
        public string ReportDataVersion { get; set; } = "";
        public string ReportDataJSON { get; set; } = "";

        public VariableRateMapReport(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once without reporting the outcome. A failed load leaves
        /// VariableRateMapReportID as Guid.Empty.
        /// </summary>
        public VariableRateMapReport(DBInfo dbinfo, Guid VariableRateMapReportIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(VariableRateMapReportIDToLoad);
        }

        void init()
        {
            TableName = "variableratemapreports";
            ObjectName = "variableratemapreport";
        }

        /// <summary>
        /// Adds a revision and returns SaveObject's result; no event is raised.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Writes without calling NewRevision; the revision argument is not passed on.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        public bool Save(Guid sourceScreen)
        {
            // Taken before SaveObject, which sets ExistsInDatabase to true. A new report thus
            // reports Create and a loaded one reports Update.
            CREventTypeVerb verb = ExistsInDatabase ? CREventTypeVerb.Update : CREventTypeVerb.Create;
            bool result = SaveObject(true);
            // The event fires only after a successful save, and only when an event source is
            // attached.
            if (result && DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VariableRateMapReport_Changed(VariableRateMapReportID, FarmID, sourceScreen, verb);
            }
            return result;
        }

        /// <summary>
        /// A new row with an empty ID gets a fresh GUID; the row is inserted or replaced.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (VariableRateMapReportID == Guid.Empty)
                {
                    VariableRateMapReportID = Guid.NewGuid();
                }
                // Runs after the ID is assigned, so RowID is never empty when NewRevision is
                // called.
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(VariableRateMapReport_FastUpdate.InsertSQL, cnn))
                    {
                        VariableRateMapReport_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Set only after the write returned; this method raises no event itself.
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
        /// A snapshot of the current values, Deleted included, in the bulk-write shape.
        /// </summary>
        public VariableRateMapReport_FastUpdate ToFastUpdate()
        {
            return new VariableRateMapReport_FastUpdate()
            {
                VariableRateMapReportID = VariableRateMapReportID,
                FarmContactID = FarmContactID,
                LogoFileReferenceID = LogoFileReferenceID,
                Description = Description,
                FarmID = FarmID,
                ReportDate = ReportDate,
                ReportDataVersion = ReportDataVersion,
                ReportDataJSON = ReportDataJSON,
                Deleted = Deleted
            };
        }

        public bool Reload()
        {
            return Load(VariableRateMapReportID);
        }

        /// <summary>
        /// Returns true only when a row is found. An empty ID returns false without a query. A
        /// missing row leaves the fields unchanged.
        /// </summary>
        public bool Load(Guid VariableRateMapReportIDToLoad)
        {
            bool Result = false;
            try
            {
                if (VariableRateMapReportIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        // There is no deleted filter, so soft-deleted reports load too.
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM variableratemapreports WHERE variableratemapreportid=@variableratemapreportid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@variableratemapreportid", VariableRateMapReportIDToLoad);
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

        public void LoadFromDataRow(DataRow row)
        {
            VariableRateMapReportID = row.Table.Columns.Contains("variableratemapreportid") && row["variableratemapreportid"] != DBNull.Value ? new Guid(row["variableratemapreportid"].ToString()) : Guid.Empty;
            FarmContactID = row.Table.Columns.Contains("farmcontactid") && row["farmcontactid"] != DBNull.Value ? new Guid(row["farmcontactid"].ToString()) : Guid.Empty;
            LogoFileReferenceID = row.Table.Columns.Contains("logofilereferenceid") && row["logofilereferenceid"] != DBNull.Value ? new Guid(row["logofilereferenceid"].ToString()) : Guid.Empty;
            Description = row.Table.Columns.Contains("description") && row["description"] != DBNull.Value ? row["description"].ToString() : "";
            FarmID = row.Table.Columns.Contains("farmid") && row["farmid"] != DBNull.Value ? new Guid(row["farmid"].ToString()) : Guid.Empty;
            // Reads the stored tick count back: 0 gives DateTime.MinValue. The DateTimeKind is not
            // stored, so every loaded date comes back as Unspecified.
            ReportDate = row.Table.Columns.Contains("reportdate") && row["reportdate"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["reportdate"])) : default;
            ReportDataVersion = row.Table.Columns.Contains("reportdataversion") && row["reportdataversion"] != DBNull.Value ? row["reportdataversion"].ToString() : "";
            ReportDataJSON = row.Table.Columns.Contains("reportdatajson") && row["reportdatajson"] != DBNull.Value ? row["reportdatajson"].ToString() : "";
            // Not guarded: a missing or NULL deleted column throws.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            ExistsInDatabase = true;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Raises Destroy only if the delete succeeded, and uses the FarmID held by this object.
        /// </summary>
        public bool Delete(Guid sourceScreen)
        {
            bool result = Delete(true);
            if (result && DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VariableRateMapReport_Changed(VariableRateMapReportID, FarmID, sourceScreen, CREventTypeVerb.Destroy);
            }
            return result;
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1 so the deletion can sync.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    // Matches by ID without checking that the row exists. Result is true whenever
                    // the statement runs, even if no row matched.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE variableratemapreports SET deleted=1 WHERE variableratemapreportid=@variableratemapreportid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@variableratemapreportid", VariableRateMapReportID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Set only after the UPDATE ran.
                Deleted = true;
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }
    }

    /// <summary>
    /// A variableratemapreports row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class VariableRateMapReport_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// The column list, the value list and the names in AddParameters must match one for one.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO variableratemapreports (variableratemapreportid,farmcontactid,logofilereferenceid,description,farmid,reportdate,reportdataversion,reportdatajson,deleted) VALUES (@variableratemapreportid,@farmcontactid,@logofilereferenceid,@description,@farmid,@reportdate,@reportdataversion,@reportdatajson,@deleted);";

        public string TableName { get; set; } = "variableratemapreports";
        public Guid UniqueRowID { get { return VariableRateMapReportID; } }
        public Guid VariableRateMapReportID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid LogoFileReferenceID = Guid.Empty;
        public string Description = "";
        public Guid FarmID = Guid.Empty;
        public DateTime ReportDate = DateTime.MinValue;
        public string ReportDataVersion = "";
        public string ReportDataJSON = "";
        public bool Deleted;

        /// <summary>
        /// Clears first because FastInsert2 reuses the command. Null strings become empty strings,
        /// and Deleted becomes 1L or 0L.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, VariableRateMapReport_FastUpdate row)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@variableratemapreportid", row.VariableRateMapReportID);
            cmd.Parameters.AddWithValue("@farmcontactid", row.FarmContactID);
            cmd.Parameters.AddWithValue("@logofilereferenceid", row.LogoFileReferenceID);
            cmd.Parameters.AddWithValue("@description", row.Description ?? "");
            cmd.Parameters.AddWithValue("@farmid", row.FarmID);
            // Stored as ticks. For example, DateTime.MinValue is stored as 0, and LoadFromDataRow
            // rebuilds it with new DateTime(0).
            cmd.Parameters.AddWithValue("@reportdate", row.ReportDate.Ticks);
            cmd.Parameters.AddWithValue("@reportdataversion", row.ReportDataVersion ?? "");
            cmd.Parameters.AddWithValue("@reportdatajson", row.ReportDataJSON ?? "");
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand false, the old command is disposed and a new one is made with
        /// InsertSQL. With true, Cmd1 must already hold this table's InsertSQL.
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
        /// Orders by table name only; rows of the same table compare as 0.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

}
