/*
 * Maps one herbiciderates row to an object and loads, saves and soft-deletes it in SQLite, opening
 * a separate connection for each operation. Saving copies the fields into a
 * HerbicideRate_FastUpdate and reuses that class's INSERT OR REPLACE statement and parameter
 * binding, so single saves and bulk FastInsert2 writes share one column mapping. Failures are
 * logged and show up as a false result or as unchanged state. HerbicideRate_EventArgs carries the
 * rate and herbicide IDs.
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
    /// One row of the herbiciderates table.
    /// </summary>
    public class HerbicideRate : BaseRow, IHerbicideRate
    {
        override public Guid RowID()
        {
            return HerbicideRateID;
        }
        /// <summary>
        /// Guid.Empty marks a row that was never saved. SaveObject replaces it with a new GUID.
        /// </summary>
        public Guid HerbicideRateID { get; set; } = Guid.Empty;
        public Guid HerbicideID { get; set; } = Guid.Empty;
        public double Rate { get; set; }
        public string HerbicideRateUnit { get; set; } = "";
        public string Formulation { get; set; } = "";
        public string Description { get; set; } = "";

        public HerbicideRate(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If no row matches, the properties keep their defaults. Load's false result is not passed
        /// on here.
        /// </summary>
        public HerbicideRate(DBInfo dbinfo, Guid HerbicideRateIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(HerbicideRateIDToLoad);
        }

        void init()
        {
            TableName = "herbiciderates";
            ObjectName = "herbiciderate";
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Writes the row without creating a new revision.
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
                // The ID is assigned before NewRevision and the insert run, and it stays on the
                // object after a failed write.
                if (HerbicideRateID == Guid.Empty)
                {
                    HerbicideRateID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    // The SQL and parameters come from HerbicideRate_FastUpdate, so a change to
                    // the column mapping there applies here too.
                    using (SQLiteCommand cmd = new SQLiteCommand(HerbicideRate_FastUpdate.InsertSQL, cnn))
                    {
                        HerbicideRate_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // This is reached only when the insert did not throw. On an exception the object
                // keeps its earlier ExistsInDatabase value and false is returned.
                ExistsInDatabase = true;
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        public HerbicideRate_FastUpdate ToFastUpdate()
        {
            return new HerbicideRate_FastUpdate()
            {
                HerbicideRateID = HerbicideRateID,
                HerbicideID = HerbicideID,
                Rate = Rate,
                HerbicideRateUnit = HerbicideRateUnit,
                Formulation = Formulation,
                Description = Description,
                Deleted = Deleted
            };
        }

        public bool Reload()
        {
            return Load(HerbicideRateID);
        }

        public bool Load(Guid HerbicideRateIDToLoad)
        {
            bool Result = false;
            try
            {
                // An empty ID loads nothing and returns false.
                if (HerbicideRateIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM herbiciderates WHERE herbiciderateid=@herbiciderateid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@herbiciderateid", HerbicideRateIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    // When no row matches, every property stays as it was and the
                                    // result is false.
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
            // Each column is read only when the result set has it and it is not NULL, otherwise
            // the default is used. A narrower SELECT still loads, leaving the absent fields empty.
            HerbicideRateID = row.Table.Columns.Contains("herbiciderateid") && row["herbiciderateid"] != DBNull.Value ? new Guid(row["herbiciderateid"].ToString()) : Guid.Empty;
            HerbicideID = row.Table.Columns.Contains("herbicideid") && row["herbicideid"] != DBNull.Value ? new Guid(row["herbicideid"].ToString()) : Guid.Empty;
            Rate = row.Table.Columns.Contains("herbiciderate") && row["herbiciderate"] != DBNull.Value ? Convert.ToDouble(row["herbiciderate"]) : default;
            HerbicideRateUnit = row.Table.Columns.Contains("herbiciderateunit") && row["herbiciderateunit"] != DBNull.Value ? row["herbiciderateunit"].ToString() : "";
            Formulation = row.Table.Columns.Contains("formulation") && row["formulation"] != DBNull.Value ? row["formulation"].ToString() : "";
            // Description lives in the column named rate, and Rate in herbiciderate, matching the
            // @rate and @herbiciderate parameters in AddParameters.
            Description = row.Table.Columns.Contains("rate") && row["rate"] != DBNull.Value ? row["rate"].ToString() : "";
            // The deleted column is read without a presence check, so any row passed in must
            // include it. A nonzero value means deleted.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            ExistsInDatabase = true;
        }

        public void Delete()
        {
            // The parameterless form also records a deleted revision.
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
                    // Only the flag changes. When no row has this ID the update affects nothing,
                    // yet Deleted is still set afterwards.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE herbiciderates SET deleted=1 WHERE herbiciderateid=@herbiciderateid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@herbiciderateid", HerbicideRateID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Deleted is set only after the update succeeds. On an exception it keeps its
                // earlier value.
                Deleted = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A herbiciderates row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class HerbicideRate_FastUpdate : IBaseRow_FastUpdate
    {
        internal const string InsertSQL = "INSERT OR REPLACE INTO herbiciderates (herbiciderateid,herbicideid,herbiciderate,herbiciderateunit,formulation,rate,deleted) VALUES (@herbiciderateid,@herbicideid,@herbiciderate,@herbiciderateunit,@formulation,@rate,@deleted);";

        public string TableName { get; set; } = "herbiciderates";
        public Guid UniqueRowID { get { return HerbicideRateID; } }
        public Guid HerbicideRateID = Guid.Empty;
        public Guid HerbicideID = Guid.Empty;
        public double Rate;
        public string HerbicideRateUnit = "";
        public string Formulation = "";
        public string Description = "";
        public bool Deleted;

        internal static void AddParameters(SQLiteCommand cmd, HerbicideRate_FastUpdate row)
        {
            // FastInsert2 reuses the same command for many rows. Without the clear, AddWithValue
            // would add a second set of parameters.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@herbiciderateid", row.HerbicideRateID);
            cmd.Parameters.AddWithValue("@herbicideid", row.HerbicideID);
            cmd.Parameters.AddWithValue("@herbiciderate", row.Rate);
            // Null strings are written as empty strings, the same value LoadFromDataRow gives for
            // NULL columns.
            cmd.Parameters.AddWithValue("@herbiciderateunit", row.HerbicideRateUnit ?? "");
            cmd.Parameters.AddWithValue("@formulation", row.Formulation ?? "");
            cmd.Parameters.AddWithValue("@rate", row.Description ?? "");
            // Deleted is stored as integer 1 or 0, which LoadFromDataRow reads back with
            // Convert.ToInt64 != 0.
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand false, the wrapper's previous command is disposed and a fresh one is
        /// made with InsertSQL. With true, Cmd1 must already hold InsertSQL on an open connection.
        /// The cast throws for any other wrapper type.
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

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Rows are ordered only by table name using a logical string comparison, so any two
            // herbiciderates rows compare equal.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class HerbicideRate_EventArgs : CR_EventArgs
    {
        public Guid HerbicideRateID = Guid.Empty;
        public Guid HerbicideID = Guid.Empty;
    }
}
