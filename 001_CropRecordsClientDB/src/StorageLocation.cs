/*
 * Maps one storage location to and from a row of a SQLite table. Load fills the object by ID
 * through LoadFromDataRow. SaveObject and the bulk FastInsert2 write through the same INSERT OR
 * REPLACE text and AddParameters, so an object save and a sync write store the columns in the same
 * form. Delete only flags the row. Each save or delete opens and closes its own connection, and
 * after a successful write raises a change event on DBInfo.CREventSource when one is attached.
 * SaveObject, Load and Delete catch and log any exception instead of throwing.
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
    /// One row of the storagelocations table.
    /// </summary>
    public class StorageLocation : BaseRow, IStorageLocation
    {
        /// <summary>
        /// Gives BaseRow the primary key; it is Guid.Empty until a save or a load assigns one.
        /// </summary>
        override public Guid RowID()
        {
            return StorageLocationID;
        }
        /// <summary>
        /// Guid.Empty means no ID yet; SaveObject replaces it with a new GUID on the first save.
        /// </summary>
        public Guid StorageLocationID { get; set; } = Guid.Empty;
        public string StorageLocationType { get; set; } = "";
        public string StorageLocationName { get; set; } = "";
        public double Capacity { get; set; }
        public string CapacityUnit { get; set; } = "";
        public Guid GPSLocationID { get; set; } = Guid.Empty;
        public string Categories { get; set; } = "";
        public string Description { get; set; } = "";
        public string Directions { get; set; } = "";
        public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Stored as the integer 1 or 0; when read back, any nonzero value counts as active.
        /// </summary>
        public bool Active { get; set; }
        public string Identifier1 { get; set; } = "";
        public string Identifier2 { get; set; } = "";
        public Guid EquipmentID { get; set; } = Guid.Empty;
        public string LocationGroup { get; set; } = "";

        /// <summary>
        /// Nothing is read from the database; the fields keep their defaults until they are set or
        /// Load is called.
        /// </summary>
        public StorageLocation(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once but does not report the outcome. An empty, absent or unreadable ID leaves
        /// every field at its default, including StorageLocationID = Guid.Empty, which is how a
        /// caller can tell that nothing was found.
        /// </summary>
        public StorageLocation(DBInfo dbinfo, Guid StorageLocationIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(StorageLocationIDToLoad);
        }

        /// <summary>
        /// Sets the table and object names that BaseRow uses; both constructors call it before
        /// anything else.
        /// </summary>
        void init()
        {
            TableName = "storagelocations";
            ObjectName = "storagelocation";
        }

        /// <summary>
        /// Adds a revision before writing. The bool from SaveObject is dropped, so a failure shows
        /// only in the log.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Writes without calling NewRevision; the revision argument is not passed on.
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
                // Captured before the write, because ExistsInDatabase is set to true afterwards. A
                // new object therefore raises Create and a loaded one raises Update.
                bool isNew = !ExistsInDatabase;
                if (StorageLocationID == Guid.Empty)
                {
                    StorageLocationID = Guid.NewGuid();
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
                    using (SQLiteCommand cmd = new SQLiteCommand(StorageLocation_FastUpdate.InsertSQL, cnn))
                    {
                        // ToFastUpdate copies the fields into the bulk-write shape, so this path
                        // and FastInsert2 bind the same parameters.
                        StorageLocation_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Reached only if ExecuteNonQuery returned. A failing write jumps to the catch and
                // leaves this flag and the event untouched.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // The event carries only the ID and the verb, and fires only when an event
                    // source is attached.
                    DBInfo.CREventSource.StorageLocation_Changed(StorageLocationID, isNew ? CREventTypeVerb.Create : CREventTypeVerb.Update);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// A snapshot of the current values, Deleted included. Later changes to this object do not
        /// reach the returned row.
        /// </summary>
        public StorageLocation_FastUpdate ToFastUpdate()
        {
            return new StorageLocation_FastUpdate()
            {
                StorageLocationID = StorageLocationID,
                StorageLocationType = StorageLocationType,
                StorageLocationName = StorageLocationName,
                Capacity = Capacity,
                CapacityUnit = CapacityUnit,
                GPSLocationID = GPSLocationID,
                Categories = Categories,
                Description = Description,
                Directions = Directions,
                OwnedByCompanyID = OwnedByCompanyID,
                Active = Active,
                Identifier1 = Identifier1,
                Identifier2 = Identifier2,
                EquipmentID = EquipmentID,
                LocationGroup = LocationGroup,
                Deleted = Deleted
            };
        }

        public bool Reload()
        {
            return Load(StorageLocationID);
        }

        /// <summary>
        /// Returns true only when a row with that ID is found. An empty ID returns false without
        /// opening a connection. A missing row leaves the current fields unchanged.
        /// </summary>
        public bool Load(Guid StorageLocationIDToLoad)
        {
            bool Result = false;
            try
            {
                if (StorageLocationIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        // There is no deleted filter, so a soft-deleted row loads too, with
                        // Deleted set to true.
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM storagelocations WHERE storagelocationid=@storagelocationid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@storagelocationid", StorageLocationIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    // Only the first row returned is used.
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
        /// Each column is optional. A missing column or NULL gives the field's default (an empty
        /// string, Guid.Empty, 0 or false), so a row with only some of the columns still loads.
        /// </summary>
        public void LoadFromDataRow(DataRow row)
        {
            // GUIDs are parsed from their string form. Text that is not a GUID throws
            // FormatException; when this runs inside Load, that becomes a logged false.
            StorageLocationID = row.Table.Columns.Contains("storagelocationid") && row["storagelocationid"] != DBNull.Value ? new Guid(row["storagelocationid"].ToString()) : Guid.Empty;
            StorageLocationType = row.Table.Columns.Contains("storagelocationtype") && row["storagelocationtype"] != DBNull.Value ? row["storagelocationtype"].ToString() : "";
            StorageLocationName = row.Table.Columns.Contains("storagelocationname") && row["storagelocationname"] != DBNull.Value ? row["storagelocationname"].ToString() : "";
            Capacity = row.Table.Columns.Contains("capacity") && row["capacity"] != DBNull.Value ? Convert.ToDouble(row["capacity"]) : default;
            CapacityUnit = row.Table.Columns.Contains("capacityunit") && row["capacityunit"] != DBNull.Value ? row["capacityunit"].ToString() : "";
            GPSLocationID = row.Table.Columns.Contains("gpslocationid") && row["gpslocationid"] != DBNull.Value ? new Guid(row["gpslocationid"].ToString()) : Guid.Empty;
            Categories = row.Table.Columns.Contains("categories") && row["categories"] != DBNull.Value ? row["categories"].ToString() : "";
            Description = row.Table.Columns.Contains("description") && row["description"] != DBNull.Value ? row["description"].ToString() : "";
            Directions = row.Table.Columns.Contains("directions") && row["directions"] != DBNull.Value ? row["directions"].ToString() : "";
            OwnedByCompanyID = row.Table.Columns.Contains("ownedbycompanyid") && row["ownedbycompanyid"] != DBNull.Value ? new Guid(row["ownedbycompanyid"].ToString()) : Guid.Empty;
            // For example, a stored 1 gives true, 0 gives false and 2 also gives true.
            Active = row.Table.Columns.Contains("active") && row["active"] != DBNull.Value ? Convert.ToInt64(row["active"]) != 0 : default;
            Identifier1 = row.Table.Columns.Contains("identifier1") && row["identifier1"] != DBNull.Value ? row["identifier1"].ToString() : "";
            Identifier2 = row.Table.Columns.Contains("identifier2") && row["identifier2"] != DBNull.Value ? row["identifier2"].ToString() : "";
            EquipmentID = row.Table.Columns.Contains("equipmentid") && row["equipmentid"] != DBNull.Value ? new Guid(row["equipmentid"].ToString()) : Guid.Empty;
            LocationGroup = row.Table.Columns.Contains("locationgroup") && row["locationgroup"] != DBNull.Value ? row["locationgroup"].ToString() : "";
            // Unlike the other fields, this one is not guarded. A row without a deleted column
            // throws, and so does NULL, because Convert.ToInt64 cannot convert DBNull.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            // Marks the object as stored, so the next SaveObject raises Update.
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Always records a deleted revision before flagging the row.
        /// </summary>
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
                    // Matches by ID without checking that the row exists. For an unsaved object no
                    // row changes, yet Deleted is still set and the Destroy event still fires.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE storagelocations SET deleted=1 WHERE storagelocationid=@storagelocationid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@storagelocationid", StorageLocationID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Set only after the UPDATE ran, so a failed statement leaves the in-memory flag
                // unchanged.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.StorageLocation_Changed(StorageLocationID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A storagelocations row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class StorageLocation_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// The column list, the value list and the names in AddParameters must match one for one. A
        /// new column needs all three changed.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO storagelocations (storagelocationid,storagelocationtype,storagelocationname,capacity,capacityunit,gpslocationid,categories,description,directions,ownedbycompanyid,active,identifier1,identifier2,equipmentid,locationgroup,deleted) VALUES (@storagelocationid,@storagelocationtype,@storagelocationname,@capacity,@capacityunit,@gpslocationid,@categories,@description,@directions,@ownedbycompanyid,@active,@identifier1,@identifier2,@equipmentid,@locationgroup,@deleted);";

        public string TableName { get; set; } = "storagelocations";
        public Guid UniqueRowID { get { return StorageLocationID; } }
        public Guid StorageLocationID = Guid.Empty;
        public string StorageLocationType = "";
        public string StorageLocationName = "";
        public double Capacity;
        public string CapacityUnit = "";
        public Guid GPSLocationID = Guid.Empty;
        public string Categories = "";
        public string Description = "";
        public string Directions = "";
        public Guid OwnedByCompanyID = Guid.Empty;
        public bool Active;
        public string Identifier1 = "";
        public string Identifier2 = "";
        public Guid EquipmentID = Guid.Empty;
        public string LocationGroup = "";
        public bool Deleted;

        /// <summary>
        /// Clears first because FastInsert2 reuses one command for many rows. Null strings become
        /// empty strings, and bools become 1L or 0L, the form LoadFromDataRow reads back through
        /// Convert.ToInt64.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, StorageLocation_FastUpdate row)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@storagelocationid", row.StorageLocationID);
            cmd.Parameters.AddWithValue("@storagelocationtype", row.StorageLocationType ?? "");
            cmd.Parameters.AddWithValue("@storagelocationname", row.StorageLocationName ?? "");
            cmd.Parameters.AddWithValue("@capacity", row.Capacity);
            cmd.Parameters.AddWithValue("@capacityunit", row.CapacityUnit ?? "");
            cmd.Parameters.AddWithValue("@gpslocationid", row.GPSLocationID);
            cmd.Parameters.AddWithValue("@categories", row.Categories ?? "");
            cmd.Parameters.AddWithValue("@description", row.Description ?? "");
            cmd.Parameters.AddWithValue("@directions", row.Directions ?? "");
            cmd.Parameters.AddWithValue("@ownedbycompanyid", row.OwnedByCompanyID);
            cmd.Parameters.AddWithValue("@active", row.Active ? 1L : 0L);
            cmd.Parameters.AddWithValue("@identifier1", row.Identifier1 ?? "");
            cmd.Parameters.AddWithValue("@identifier2", row.Identifier2 ?? "");
            cmd.Parameters.AddWithValue("@equipmentid", row.EquipmentID);
            cmd.Parameters.AddWithValue("@locationgroup", row.LocationGroup ?? "");
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand false, the previous command is disposed and a new one is made on the
        /// wrapper's connection with InsertSQL. With true, Cmd1 must already hold this table's
        /// InsertSQL, so the first row of a run must pass false.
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
        /// Orders by table name only, using logical string comparison. Two rows of the same table
        /// compare as 0, so a sort groups rows by table but leaves their order within a table
        /// unset.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Adds only the ID of the changed location to the base event data.
    /// </summary>
    public class StorageLocation_EventArgs : CR_EventArgs
    {
        public Guid StorageLocationID = Guid.Empty;
    }
}
