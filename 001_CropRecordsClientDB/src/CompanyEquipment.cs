/*
 * Maps one companyequipment row, which links an equipment id to a company id with owner and renter
 * flags, to an object that loads, saves and soft-deletes itself over a fresh SQLite connection per
 * call. Saving goes through CompanyEquipment_FastUpdate, whose InsertSQL and AddParameters also
 * serve bulk sync writes, so single saves and sync write the same columns. Errors in SaveObject,
 * Load and Delete are logged and reported as a false result rather than thrown.
 * CompanyEquipment_EventArgs carries the id of an affected row.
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
    /// One row of the companyequipment table.
    /// </summary>
    public class CompanyEquipment : BaseRow, ICompanyEquipment
    {
        /// <summary>
        /// Returns the row's key, which is Guid.Empty until Load or SaveObject assigns one.
        /// </summary>
        override public Guid RowID()
        {
            return CompanyEquipmentID;
        }
        public Guid CompanyEquipmentID { get; set; } = Guid.Empty;
        public Guid EquipmentID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public bool IsOwner { get; set; }
        public bool IsRenter { get; set; }

        public CompanyEquipment(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the id is empty or no row matches, the object keeps its defaults. This constructor
        /// does not surface Load's result.
        /// </summary>
        public CompanyEquipment(DBInfo dbinfo, Guid CompanyEquipmentIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(CompanyEquipmentIDToLoad);
        }

        void init()
        {
            TableName = "companyequipment";
            ObjectName = "companyequipment";
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Writes the row without calling NewRevision.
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
                // The id is assigned before the write so that ToFastUpdate and the stored row
                // carry it. If the write then fails, the new id stays on the object and a retry
                // reuses it.
                if (CompanyEquipmentID == Guid.Empty)
                {
                    CompanyEquipmentID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(CompanyEquipment_FastUpdate.InsertSQL, cnn))
                    {
                        // ToFastUpdate snapshots the current fields, including Deleted, so saving
                        // a deleted object keeps deleted=1.
                        CompanyEquipment_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Reached only after ExecuteNonQuery succeeds. Any exception skips it and returns
                // false.
                ExistsInDatabase = true;
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        public CompanyEquipment_FastUpdate ToFastUpdate()
        {
            return new CompanyEquipment_FastUpdate()
            {
                CompanyEquipmentID = CompanyEquipmentID,
                EquipmentID = EquipmentID,
                CompanyID = CompanyID,
                IsOwner = IsOwner,
                IsRenter = IsRenter,
                Deleted = Deleted
            };
        }

        public bool Reload()
        {
            return Load(CompanyEquipmentID);
        }

        public bool Load(Guid CompanyEquipmentIDToLoad)
        {
            bool Result = false;
            try
            {
                // An empty id returns false without opening a connection.
                if (CompanyEquipmentIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM companyequipment WHERE companyequipmentid=@companyequipmentid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@companyequipmentid", CompanyEquipmentIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    if (tab.Rows.Count > 0)
                                    {
                                        // Only the first returned row is used. With no rows, the
                                        // fields stay as they were and the result is false.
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
            // Each of these columns may be missing or NULL. A GUID falls back to Guid.Empty and a
            // flag to false, so a table lacking isrenter, for example, still loads.
            CompanyEquipmentID = row.Table.Columns.Contains("companyequipmentid") && row["companyequipmentid"] != DBNull.Value ? new Guid(row["companyequipmentid"].ToString()) : Guid.Empty;
            EquipmentID = row.Table.Columns.Contains("equipmentid") && row["equipmentid"] != DBNull.Value ? new Guid(row["equipmentid"].ToString()) : Guid.Empty;
            CompanyID = row.Table.Columns.Contains("companyid") && row["companyid"] != DBNull.Value ? new Guid(row["companyid"].ToString()) : Guid.Empty;
            IsOwner = row.Table.Columns.Contains("isowner") && row["isowner"] != DBNull.Value ? Convert.ToInt64(row["isowner"]) != 0 : default;
            IsRenter = row.Table.Columns.Contains("isrenter") && row["isrenter"] != DBNull.Value ? Convert.ToInt64(row["isrenter"]) != 0 : default;
            // Unlike the lines above, deleted is read without checks. A missing column or a NULL
            // value throws; Load then logs it and returns false, and the fields already copied
            // stay changed.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            ExistsInDatabase = true;
        }

        public bool Delete()
        {
            return Delete(true);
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
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE companyequipment SET deleted=1 WHERE companyequipmentid=@companyequipmentid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@companyequipmentid", CompanyEquipmentID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // The in-memory flag changes only after the update has run.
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
    /// A companyequipment row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class CompanyEquipment_FastUpdate : IBaseRow_FastUpdate
    {
        internal const string InsertSQL = "INSERT OR REPLACE INTO companyequipment (companyequipmentid,equipmentid,companyid,isowner,isrenter,deleted) VALUES (@companyequipmentid,@equipmentid,@companyid,@isowner,@isrenter,@deleted);";

        public string TableName { get; set; } = "companyequipment";
        public Guid UniqueRowID { get { return CompanyEquipmentID; } }
        public Guid CompanyEquipmentID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public bool IsOwner;
        public bool IsRenter;
        public bool Deleted;

        /// <summary>
        /// Clears first because a reused command keeps the last row's parameters. Booleans are
        /// bound as 1 or 0.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, CompanyEquipment_FastUpdate row)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@companyequipmentid", row.CompanyEquipmentID);
            cmd.Parameters.AddWithValue("@equipmentid", row.EquipmentID);
            cmd.Parameters.AddWithValue("@companyid", row.CompanyID);
            cmd.Parameters.AddWithValue("@isowner", row.IsOwner ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isrenter", row.IsRenter ? 1L : 0L);
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this InsertSQL from an earlier call with
        /// false. Otherwise a null command or another table's command runs.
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
        /// Compares only table names, so any two companyequipment rows compare as 0.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class CompanyEquipment_EventArgs : CR_EventArgs
    {
        public Guid CompanyEquipmentID = Guid.Empty;
    }
}
