/*
 * Maps one row of the equipmentmaintenance table to an object and back, in the same way as
 * CropReportPDF. Load selects by ID and copies columns through LoadFromDataRow. SaveObject copies
 * the properties into an EquipmentMaintenance_FastUpdate, whose InsertSQL and AddParameters the
 * bulk sync writes also use. Text loads and saves as empty strings rather than null, amounts as
 * doubles, dates as tick counts and the deleted flag as 0 or 1. Deleting only sets that flag, and
 * errors in load, save and delete are logged and become at most a false result.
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
    /// One row of the equipmentmaintenance table.
    /// </summary>
    public class EquipmentMaintenance : BaseRow, IEquipmentMaintenance
    {
        override public Guid RowID()
        {
            return EquipmentMaintenanceID;
        }
        public Guid EquipmentMaintenanceID { get; set; } = Guid.Empty;
        public Guid EquipmentID { get; set; } = Guid.Empty;
        /// <summary>
        /// Text properties default to empty strings, and AddParameters writes null as empty, so a
        /// save never stores NULL text.
        /// </summary>
        public string MaintenanceType { get; set; } = "";
        /// <summary>
        /// MinValue until set; it saves as tick count 0 and loads back as MinValue.
        /// </summary>
        public DateTime DateFrom { get; set; } = DateTime.MinValue;
        public DateTime DateTo { get; set; } = DateTime.MinValue;
        public string Description { get; set; } = "";
        public string Notes { get; set; } = "";
        public double Cost { get; set; }
        public string PerformedBy { get; set; } = "";
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public double Cost2 { get; set; }
        public double Cost3 { get; set; }
        public string Vendor { get; set; } = "";
        public Guid EquipmentWorkOrderID { get; set; } = Guid.Empty;
        public double Tax1 { get; set; }
        public double Tax2 { get; set; }
        public double PartsCost { get; set; }
        public double LabourCost { get; set; }

        /// <summary>
        /// Starts as an unsaved row with an empty ID; the first SaveObject assigns one.
        /// </summary>
        public EquipmentMaintenance(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// A missing row or an empty ID leaves every property at its default and is not reported,
        /// so EquipmentMaintenanceID is still Guid.Empty afterwards.
        /// </summary>
        public EquipmentMaintenance(DBInfo dbinfo, Guid EquipmentMaintenanceIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(EquipmentMaintenanceIDToLoad);
        }

        /// <summary>
        /// Sets the inherited table and object names; both constructors run it before DBInfo is
        /// set.
        /// </summary>
        void init()
        {
            TableName = "equipmentmaintenance";
            ObjectName = "equipmentmaintenance";
        }

        /// <summary>
        /// Saves with a new revision; SaveObject's bool is dropped, so a failure shows only in the
        /// log.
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
                // replaces one row rather than adding two.
                if (EquipmentMaintenanceID == Guid.Empty)
                {
                    EquipmentMaintenanceID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    // Uses the same insert text and parameters as the bulk sync path, so both
                    // write the same nineteen columns.
                    using (SQLiteCommand cmd = new SQLiteCommand(EquipmentMaintenance_FastUpdate.InsertSQL, cnn))
                    {
                        EquipmentMaintenance_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Reached only when the write did not throw.
                ExistsInDatabase = true;
                Result = true;
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller sees only false.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// Copies every column property, including Deleted. A new column has to be added here, to
        /// the FastUpdate fields, to InsertSQL, to AddParameters and to LoadFromDataRow, or it will
        /// not round-trip.
        /// </summary>
        public EquipmentMaintenance_FastUpdate ToFastUpdate()
        {
            return new EquipmentMaintenance_FastUpdate()
            {
                EquipmentMaintenanceID = EquipmentMaintenanceID,
                EquipmentID = EquipmentID,
                MaintenanceType = MaintenanceType,
                DateFrom = DateFrom,
                DateTo = DateTo,
                Description = Description,
                Notes = Notes,
                Cost = Cost,
                PerformedBy = PerformedBy,
                FarmContactID = FarmContactID,
                Cost2 = Cost2,
                Cost3 = Cost3,
                Vendor = Vendor,
                EquipmentWorkOrderID = EquipmentWorkOrderID,
                Tax1 = Tax1,
                Tax2 = Tax2,
                PartsCost = PartsCost,
                LabourCost = LabourCost,
                Deleted = Deleted
            };
        }

        /// <summary>
        /// Reads the row again by the current ID; with an empty ID it returns false and changes
        /// nothing.
        /// </summary>
        public bool Reload()
        {
            return Load(EquipmentMaintenanceID);
        }

        public bool Load(Guid EquipmentMaintenanceIDToLoad)
        {
            bool Result = false;
            try
            {
                // An empty ID skips the query, so Load returns false.
                if (EquipmentMaintenanceIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM equipmentmaintenance WHERE equipmentmaintenanceid=@equipmentmaintenanceid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@equipmentmaintenanceid", EquipmentMaintenanceIDToLoad);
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
            EquipmentMaintenanceID = row.Table.Columns.Contains("equipmentmaintenanceid") && row["equipmentmaintenanceid"] != DBNull.Value ? new Guid(row["equipmentmaintenanceid"].ToString()) : Guid.Empty;
            EquipmentID = row.Table.Columns.Contains("equipmentid") && row["equipmentid"] != DBNull.Value ? new Guid(row["equipmentid"].ToString()) : Guid.Empty;
            MaintenanceType = row.Table.Columns.Contains("maintenancetype") && row["maintenancetype"] != DBNull.Value ? row["maintenancetype"].ToString() : "";
            // default here is DateTime.MinValue, the same as tick count 0, so a NULL date and a
            // never-set date load alike.
            DateFrom = row.Table.Columns.Contains("datefrom") && row["datefrom"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["datefrom"])) : default;
            DateTo = row.Table.Columns.Contains("dateto") && row["dateto"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["dateto"])) : default;
            Description = row.Table.Columns.Contains("description") && row["description"] != DBNull.Value ? row["description"].ToString() : "";
            Notes = row.Table.Columns.Contains("notes") && row["notes"] != DBNull.Value ? row["notes"].ToString() : "";
            Cost = row.Table.Columns.Contains("cost") && row["cost"] != DBNull.Value ? Convert.ToDouble(row["cost"]) : default;
            PerformedBy = row.Table.Columns.Contains("performedby") && row["performedby"] != DBNull.Value ? row["performedby"].ToString() : "";
            FarmContactID = row.Table.Columns.Contains("farmcontactid") && row["farmcontactid"] != DBNull.Value ? new Guid(row["farmcontactid"].ToString()) : Guid.Empty;
            Cost2 = row.Table.Columns.Contains("cost2") && row["cost2"] != DBNull.Value ? Convert.ToDouble(row["cost2"]) : default;
            Cost3 = row.Table.Columns.Contains("cost3") && row["cost3"] != DBNull.Value ? Convert.ToDouble(row["cost3"]) : default;
            Vendor = row.Table.Columns.Contains("vendor") && row["vendor"] != DBNull.Value ? row["vendor"].ToString() : "";
            EquipmentWorkOrderID = row.Table.Columns.Contains("equipmentworkorderid") && row["equipmentworkorderid"] != DBNull.Value ? new Guid(row["equipmentworkorderid"].ToString()) : Guid.Empty;
            Tax1 = row.Table.Columns.Contains("tax1") && row["tax1"] != DBNull.Value ? Convert.ToDouble(row["tax1"]) : default;
            Tax2 = row.Table.Columns.Contains("tax2") && row["tax2"] != DBNull.Value ? Convert.ToDouble(row["tax2"]) : default;
            PartsCost = row.Table.Columns.Contains("partscost") && row["partscost"] != DBNull.Value ? Convert.ToDouble(row["partscost"]) : default;
            LabourCost = row.Table.Columns.Contains("labourcost") && row["labourcost"] != DBNull.Value ? Convert.ToDouble(row["labourcost"]) : default;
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
                    // Only the flag is updated. An ID that matches no row updates nothing and
                    // raises no error, and Deleted below is still set.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE equipmentmaintenance SET deleted=1 WHERE equipmentmaintenanceid=@equipmentmaintenanceid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmaintenanceid", EquipmentMaintenanceID);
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
    /// A equipmentmaintenance row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class EquipmentMaintenance_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Parameters bind by name, so the VALUES list must name exactly the nineteen parameters
        /// AddParameters sets.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO equipmentmaintenance (equipmentmaintenanceid,equipmentid,maintenancetype,datefrom,dateto,description,notes,cost,performedby,farmcontactid,cost2,cost3,vendor,equipmentworkorderid,tax1,tax2,partscost,labourcost,deleted) VALUES (@equipmentmaintenanceid,@equipmentid,@maintenancetype,@datefrom,@dateto,@description,@notes,@cost,@performedby,@farmcontactid,@cost2,@cost3,@vendor,@equipmentworkorderid,@tax1,@tax2,@partscost,@labourcost,@deleted);";

        public string TableName { get; set; } = "equipmentmaintenance";
        public Guid UniqueRowID { get { return EquipmentMaintenanceID; } }
        public Guid EquipmentMaintenanceID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
        public string MaintenanceType = "";
        public DateTime DateFrom = DateTime.MinValue;
        public DateTime DateTo = DateTime.MinValue;
        public string Description = "";
        public string Notes = "";
        public double Cost;
        public string PerformedBy = "";
        public Guid FarmContactID = Guid.Empty;
        public double Cost2;
        public double Cost3;
        public string Vendor = "";
        public Guid EquipmentWorkOrderID = Guid.Empty;
        public double Tax1;
        public double Tax2;
        public double PartsCost;
        public double LabourCost;
        public bool Deleted;

        internal static void AddParameters(SQLiteCommand cmd, EquipmentMaintenance_FastUpdate row)
        {
            // Clearing first lets one command be reused row after row without earlier parameters
            // piling up.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@equipmentmaintenanceid", row.EquipmentMaintenanceID);
            cmd.Parameters.AddWithValue("@equipmentid", row.EquipmentID);
            // ?? "" stores null text as empty, matching the empty default LoadFromDataRow gives
            // for NULL.
            cmd.Parameters.AddWithValue("@maintenancetype", row.MaintenanceType ?? "");
            // Dates are stored as tick counts that LoadFromDataRow turns back with new
            // DateTime(ticks); the DateTime Kind is not kept.
            cmd.Parameters.AddWithValue("@datefrom", row.DateFrom.Ticks);
            cmd.Parameters.AddWithValue("@dateto", row.DateTo.Ticks);
            cmd.Parameters.AddWithValue("@description", row.Description ?? "");
            cmd.Parameters.AddWithValue("@notes", row.Notes ?? "");
            cmd.Parameters.AddWithValue("@cost", row.Cost);
            cmd.Parameters.AddWithValue("@performedby", row.PerformedBy ?? "");
            cmd.Parameters.AddWithValue("@farmcontactid", row.FarmContactID);
            cmd.Parameters.AddWithValue("@cost2", row.Cost2);
            cmd.Parameters.AddWithValue("@cost3", row.Cost3);
            cmd.Parameters.AddWithValue("@vendor", row.Vendor ?? "");
            cmd.Parameters.AddWithValue("@equipmentworkorderid", row.EquipmentWorkOrderID);
            cmd.Parameters.AddWithValue("@tax1", row.Tax1);
            cmd.Parameters.AddWithValue("@tax2", row.Tax2);
            cmd.Parameters.AddWithValue("@partscost", row.PartsCost);
            cmd.Parameters.AddWithValue("@labourcost", row.LabourCost);
            // 1 or 0, matching the deleted=1 soft delete and the deleted=0 filters in the queries.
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

    public class EquipmentMaintenance_EventArgs : CR_EventArgs
    {
        public Guid EquipmentMaintenanceID = Guid.Empty;
    }
}
