/*
 * Maps one row of the equipmentmachinecontrollers SQLite table to an object. Load reads a row by
 * ID into the properties, Save inserts or updates it, and Delete marks it deleted. Every database
 * call opens and closes its own connection from DBInfo.ConnectionString. Save first checks whether
 * the ID already has a row, then routes to UpdateSaved or InsertNew; both write the same six data
 * columns plus the deleted flag. The constructors call init first, so the table and object names
 * on the base row are set before any load runs.
 */
using System;
using CropRecordsPCL;
using System.Data;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class EquipmentMachineController : BaseRow, IEquipmentMachineController
    {
        /// <summary>
        /// Gives the base class the controller ID as the row's identity. It is Empty until a load
        /// succeeds or a save assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return EquipmentMachineControllerID;
        }


        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Guid EquipmentMachineControllerID { get; set; } = System.Guid.Empty;
        public Guid EquipmentID { get; set; } = System.Guid.Empty;
        public Guid MachineControllerTypeID { get; set; } = System.Guid.Empty;
        public String MachineControllerVersion { get; set; } = "";
        public String DefaultDirectoryPath { get; set; } = "";
        /// <summary>
        /// Stored as a 0/1 integer column, like the base Deleted flag.
        /// </summary>
        public bool Obsolete { get; set; }
        public String Description { get; set; } = "";

        public EquipmentMachineController(DBInfo dbinfo)
        {
            init();

            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at construction. When the ID is Empty or has no row, the object ends up cleared
        /// with its ID reset to Empty, so a caller that still needs the ID must assign it again
        /// afterwards, as the sync code in this project does.
        /// </summary>
        public EquipmentMachineController(DBInfo dbinfo, Guid EquipmentMachineControllerID)
        {
            init();

            DBInfo = dbinfo;
            Load(EquipmentMachineControllerID);
        }

        private void init()
        {
            TableName = Constants.TableNames.EquipmentMachineControllers; ;
            ObjectName = Constants.Sync_Object_Names.EquipmentMachineController;
        }
        /// <summary>
        /// Returns true only when a row with this ID was found. The ID is assigned first and then
        /// reset by Clear when nothing loads, so after a miss EquipmentMachineControllerID is
        /// Empty, not the requested value. An exception, such as a NULL column failing its cast, is
        /// logged and yields false; Clear is then not reached, so properties set before the failure
        /// keep their values.
        /// </summary>
        public bool Load(Guid EquipmentMachineControllerIDToLoad)
        {
            bool loaded = false;
            try
            {
                EquipmentMachineControllerID = EquipmentMachineControllerIDToLoad;
                // An Empty ID skips the query entirely and falls through to Clear.
                if (EquipmentMachineControllerIDToLoad != System.Guid.Empty)
                {
                    String sql = "SELECT * FROM equipmentmachinecontrollers WHERE equipmentmachinecontrollerid=@equipmentmachinecontrollerid";

                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);

                                    if ((dt != null) && (dt.Rows.Count > 0))
                                    {

                                        // Only the first returned row is read.
                                        DataRow dr = dt.Rows[0];

                                        EquipmentID = (System.Guid)dr["equipmentid"];
                                        MachineControllerTypeID = (System.Guid)dr["machinecontrollertypeid"];
                                        MachineControllerVersion = dr["machinecontrollerversion"].ToString();
                                        DefaultDirectoryPath = dr["defaultdirectorypath"].ToString();
                                        // Flags are read through a direct Int64 cast: 0 becomes
                                        // false, and 1 or any other nonzero value becomes true. A
                                        // NULL in either flag column throws here and ends in the
                                        // catch.
                                        Int64 dbValue_Obsolete = (Int64)dr["obsolete"];
                                        Obsolete = (dbValue_Obsolete != 0);
                                        Description = dr["description"].ToString();
                                        Int64 dbValue_deleted = (Int64)dr["deleted"];
                                        Deleted = (dbValue_deleted != 0);

                                        loaded = true;
                                        // Marks the object as backed by a stored row; Clear resets
                                        // this.
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }

                if (!loaded)
                {
                    Clear();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }
            return loaded;
        }
        /// <summary>
        /// Resets every property to its default, including the ID and the base flags Deleted and
        /// ExistsInDatabase.
        /// </summary>
        private void Clear()
        {
            EquipmentMachineControllerID = System.Guid.Empty;


            EquipmentID = System.Guid.Empty;
            MachineControllerTypeID = System.Guid.Empty;
            MachineControllerVersion = "";
            DefaultDirectoryPath = "";
            Obsolete = false;
            Description = "";

            Deleted = false;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// The V1 sync factory calls this overload when applying a received revision. Passing false
        /// means no new local revision is generated for the write.
        /// </summary>
        public bool Save(Revision? revision)
        {
            return SaveObject(false);   // don't add revision
        }

        /// <summary>
        /// The overload for local edits: it records a new revision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Assigns a fresh GUID when the ID is Empty, so a new object gets its ID on first save. It
        /// then checks for an existing row and either updates or inserts. The connection for the
        /// check stays open while UpdateSaved or InsertNew opens its own. UpdateSaved and InsertNew
        /// log and return false, but an exception here is logged and rethrown.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool saved = false;
            try
            {
                if (EquipmentMachineControllerID == System.Guid.Empty)
                {
                    EquipmentMachineControllerID = System.Guid.NewGuid();
                }

                bool exists = false;
                String sql = "Select equipmentmachinecontrollerid From equipmentmachinecontrollers WHERE equipmentmachinecontrollerid=@equipmentmachinecontrollerid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    exists = true;
                                }

                                if (exists)
                                {
                                    saved = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    saved = InsertNew(AddRevision);
                                }

                            }
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                saved = false;
                throw;
            }
            return saved;
        }


        /// <summary>
        /// Overwrites every data column and the deleted flag of the existing row from the current
        /// properties. When requested, the revision is recorded before the write.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            bool saved = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }


                String sql = "UPDATE equipmentmachinecontrollers SET " +
                        "equipmentid=@equipmentid," +
                        "machinecontrollertypeid=@machinecontrollertypeid," +
                        "machinecontrollerversion=@machinecontrollerversion," +
                        "defaultdirectorypath=@defaultdirectorypath," +
                        "obsolete=@obsolete," +
                        "description=@description," +
                        "deleted=@deleted " +
                        " WHERE equipmentmachinecontrollerid=@equipmentmachinecontrollerid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        command.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeID);
                        command.Parameters.AddWithValue("@machinecontrollerversion", MachineControllerVersion);
                        command.Parameters.AddWithValue("@defaultdirectorypath", DefaultDirectoryPath);
                        // Booleans are bound as Int64 1 or 0, which is the form Load reads back.
                        Int64 dbValue_Obsolete = (Obsolete ? 1 : 0);
                        command.Parameters.AddWithValue("@obsolete", dbValue_Obsolete);
                        command.Parameters.AddWithValue("@description", Description);
                        Int64 dbValue_Deleted = (Deleted ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", dbValue_Deleted);
                        command.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerID);

                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Set once ExecuteNonQuery returns. The count of affected rows is not consulted.
                ExistsInDatabase = true;
                saved = true;
            }
            catch (Exception e)
            {
                logger.Error("EquipmentMachineController UpdateSaved Failed: " + e.ToString());
                saved = false;
            }
            return saved;
        }


        /// <summary>
        /// Writes a new row with every column taken from the current properties, including the
        /// deleted flag. An object saved while Deleted is true is therefore inserted already
        /// deleted.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            bool saved = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }


                String sql = "INSERT INTO equipmentmachinecontrollers (equipmentmachinecontrollerid,deleted,equipmentid,machinecontrollertypeid,machinecontrollerversion,defaultdirectorypath,obsolete,description)  " +
                    "VALUES (@equipmentmachinecontrollerid,@deleted,@equipmentid,@machinecontrollertypeid,@machinecontrollerversion,@defaultdirectorypath,@obsolete,@description);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        command.Parameters.AddWithValue("@machinecontrollertypeid", MachineControllerTypeID);
                        Int64 dbValue_Deleted = (Deleted ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", dbValue_Deleted);                        
                        command.Parameters.AddWithValue("@machinecontrollerversion", MachineControllerVersion);
                        command.Parameters.AddWithValue("@defaultdirectorypath", DefaultDirectoryPath);
                        Int64 dbValue_Obsolete = (Obsolete ? 1 : 0);
                        command.Parameters.AddWithValue("@obsolete", dbValue_Obsolete);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerID);

                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                saved = true;
            }
            catch (Exception e)
            {
                logger.Error("EquipmentMachineController InsertNew Failed:" + e.ToString());
                saved = false;
            }
            return saved;
        }

        /// <summary>
        /// Records a deleted revision by default.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: it only sets deleted=1, and the row stays in the table. Afterwards the
        /// object is cleared, so its ID becomes Empty, and a later Save would generate a new GUID
        /// through SaveObject. Failures are logged and return false.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool deleted = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                DateTime LastModifyDate = DateTime.Now.ToUniversalTime();

                String sql = "UPDATE equipmentmachinecontrollers SET deleted=1 WHERE equipmentmachinecontrollerid=@equipmentmachinecontrollerid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerID);
                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                // Clear resets Deleted to false, so the flag must be set after Clear, not before.
                Clear();
                Deleted = true;
                deleted = true;
            }
            catch (Exception e)
            {
                logger.Error("EquipmentMachineController Delete Failed: " + e.ToString());
                deleted = false;
            }
            return deleted;
        }
    }
}
