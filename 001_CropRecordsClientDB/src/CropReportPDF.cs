/*
 * Maps one row of the cropreportpdfs table to an object and back. Load selects the row by ID and
 * copies its columns through LoadFromDataRow. SaveObject copies the properties into a
 * CropReportPDF_FastUpdate, whose InsertSQL and AddParameters also serve the bulk sync writes, so
 * both paths store the same columns. Dates are stored as tick counts and the deleted flag as 0 or
 * 1, and deleting only sets that flag. Errors in load, save and delete are logged, never thrown,
 * and show up at most as a false result.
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
    /// One row of the cropreportpdfs table.
    /// </summary>
    public class CropReportPDF : BaseRow, ICropReportPDF
    {
        override public Guid RowID()
        {
            return CropReportPDFID;
        }
        public Guid CropReportPDFID { get; set; } = Guid.Empty;
        public Guid CropReportID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// Each get constructs a new Farm_Desktop from DBInfo and FarmID instead of caching one.
        /// Setting null stores Guid.Empty.
        /// </summary>
        public Farm_Desktop Farm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set { FarmID = value == null ? Guid.Empty : value.FarmID; }
        }
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid FileReferenceID { get; set; } = Guid.Empty;
        /// <summary>
        /// MinValue until set; it saves as tick count 0 and loads back as MinValue.
        /// </summary>
        public DateTime ReportDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Starts as an unsaved row with an empty ID; the first SaveObject assigns one.
        /// </summary>
        public CropReportPDF(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the ID is empty or matches no row, Load returns false and every property keeps its
        /// default, so CropReportPDFID stays Guid.Empty.
        /// </summary>
        public CropReportPDF(DBInfo dbinfo, Guid CropReportPDFIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(CropReportPDFIDToLoad);
        }

        /// <summary>
        /// Sets the inherited table and object names; both constructors run it before DBInfo is
        /// set.
        /// </summary>
        void init()
        {
            TableName = "cropreportpdfs";
            ObjectName = "cropreportpdf";
        }

        /// <summary>
        /// Saves with a new revision; SaveObject's bool is dropped, so a failed save shows only in
        /// the log.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Saves without adding a new revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// A new row with an empty ID gets a fresh GUID; the row is inserted or replaced.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                // The GUID assigned here stays on the object, so saving the same object twice
                // replaces one row rather than adding a second.
                if (CropReportPDFID == Guid.Empty)
                {
                    CropReportPDFID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(CropReportPDF_FastUpdate.InsertSQL, cnn))
                    {
                        CropReportPDF_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Reached only when the write did not throw; on an exception the catch below
                // leaves Result false.
                ExistsInDatabase = true;
                Result = true;
            }
            catch (Exception ex)
            {
                // Logged and swallowed; callers learn of a failure only through the false result.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// Copies every stored column, including Deleted, into the row type that owns the insert
        /// SQL and parameter binding.
        /// </summary>
        public CropReportPDF_FastUpdate ToFastUpdate()
        {
            return new CropReportPDF_FastUpdate()
            {
                CropReportPDFID = CropReportPDFID,
                CropReportID = CropReportID,
                FarmID = FarmID,
                FarmContactID = FarmContactID,
                FileReferenceID = FileReferenceID,
                ReportDate = ReportDate,
                Deleted = Deleted
            };
        }

        /// <summary>
        /// Reads the row again by the current ID; with an empty ID it returns false and changes
        /// nothing.
        /// </summary>
        public bool Reload()
        {
            return Load(CropReportPDFID);
        }

        public bool Load(Guid CropReportPDFIDToLoad)
        {
            bool Result = false;
            try
            {
                // An empty ID skips the query entirely.
                if (CropReportPDFIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM cropreportpdfs WHERE cropreportpdfid=@cropreportpdfid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@cropreportpdfid", CropReportPDFIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    // No match leaves all properties as they were and returns
                                    // false.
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
            // Each column is read only if the result has it and it is not NULL; otherwise the
            // property gets its empty default. Guids are parsed from the column's text form.
            CropReportPDFID = row.Table.Columns.Contains("cropreportpdfid") && row["cropreportpdfid"] != DBNull.Value ? new Guid(row["cropreportpdfid"].ToString()) : Guid.Empty;
            CropReportID = row.Table.Columns.Contains("cropreportid") && row["cropreportid"] != DBNull.Value ? new Guid(row["cropreportid"].ToString()) : Guid.Empty;
            FarmID = row.Table.Columns.Contains("farmid") && row["farmid"] != DBNull.Value ? new Guid(row["farmid"].ToString()) : Guid.Empty;
            FarmContactID = row.Table.Columns.Contains("farmcontactid") && row["farmcontactid"] != DBNull.Value ? new Guid(row["farmcontactid"].ToString()) : Guid.Empty;
            FileReferenceID = row.Table.Columns.Contains("filereferenceid") && row["filereferenceid"] != DBNull.Value ? new Guid(row["filereferenceid"].ToString()) : Guid.Empty;
            // The stored tick count is turned back into a DateTime; a NULL gives default, which is
            // DateTime.MinValue, the same value tick count 0 gives.
            ReportDate = row.Table.Columns.Contains("reportdate") && row["reportdate"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["reportdate"])) : default;
            // Unlike the other columns, deleted is read with no presence or NULL check, so any row
            // passed in must carry it.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            ExistsInDatabase = true;
        }

        public void Delete()
        {
            Delete(true);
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
                    // Only the flag changes in the table; the object's other properties are
                    // untouched.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE cropreportpdfs SET deleted=1 WHERE cropreportpdfid=@cropreportpdfid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@cropreportpdfid", CropReportPDFID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Set whenever the UPDATE did not throw, including when the ID matched no row and
                // zero rows were updated.
                Deleted = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A cropreportpdfs row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class CropReportPDF_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Parameters bind by name, so the VALUES list must name exactly the parameters
        /// AddParameters sets.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO cropreportpdfs (cropreportpdfid,cropreportid,farmid,farmcontactid,filereferenceid,reportdate,deleted) VALUES (@cropreportpdfid,@cropreportid,@farmid,@farmcontactid,@filereferenceid,@reportdate,@deleted);";

        public string TableName { get; set; } = "cropreportpdfs";
        public Guid UniqueRowID { get { return CropReportPDFID; } }
        public Guid CropReportPDFID = Guid.Empty;
        public Guid CropReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FileReferenceID = Guid.Empty;
        public DateTime ReportDate = DateTime.MinValue;
        public bool Deleted;

        internal static void AddParameters(SQLiteCommand cmd, CropReportPDF_FastUpdate row)
        {
            // Clearing first lets one command be reused row after row without earlier parameters
            // piling up.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@cropreportpdfid", row.CropReportPDFID);
            cmd.Parameters.AddWithValue("@cropreportid", row.CropReportID);
            cmd.Parameters.AddWithValue("@farmid", row.FarmID);
            cmd.Parameters.AddWithValue("@farmcontactid", row.FarmContactID);
            cmd.Parameters.AddWithValue("@filereferenceid", row.FileReferenceID);
            // Stored as a tick count that LoadFromDataRow turns back with new DateTime(ticks); the
            // DateTime Kind is not stored, so values load back as Unspecified.
            cmd.Parameters.AddWithValue("@reportdate", row.ReportDate.Ticks);
            // 1 or 0, matching the deleted=0 filters in the queries and the deleted=1 soft delete.
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand false, any previous command on the wrapper is disposed and replaced
        /// with one holding this table's InsertSQL. With true, Cmd1 must already hold this table's
        /// InsertSQL, because only the parameters are reset.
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
        /// Compares only table names through StringLogicalComparer, so any two rows of this type
        /// compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class CropReportPDF_EventArgs : CR_EventArgs
    {
        public Guid CropReportPDFID = Guid.Empty;
    }
}
