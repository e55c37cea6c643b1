/*
 * Maps one row of fieldworkorderfarmequipment onto an object and saves it back through short-lived
 * SQLite connections from DBInfo.ConnectionString; each row links a field work order ID to a farm
 * equipment ID and holds free-text notes. Load fills the fields, or clears them when the row is
 * absent. Save checks whether the ID exists to choose between UPDATE and INSERT, and records a
 * base-class revision unless one is supplied. Delete only sets the deleted flag, and unlike
 * FarmEquipment no change events are raised.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderFarmEquipment : BaseRow, IFieldWorkOrderFarmEquipment
    {
        #region Public Properties

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Guid FieldWorkOrderFarmEquipmentID { get; set; } = Guid.Empty;

        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

        public Guid FarmEquipmentID { get; set; } = Guid.Empty;

        /// <summary>
        /// Key handed to the base class for revisions, equal to FieldWorkOrderFarmEquipmentID.
        /// </summary>
        public override Guid RowID()
        {
            return FieldWorkOrderFarmEquipmentID;
        }

        /// <summary>
        /// Each read builds and loads a new FarmEquipment. When FarmEquipmentID is empty, that
        /// object comes back with all its fields cleared.
        /// </summary>
        public FarmEquipment FarmEquipment { get { return new FarmEquipment(DBInfo, FarmEquipmentID); } }

        public string Notes { get; set; } = "";

        #endregion Public Properties

        #region public methods

        /// <summary>
        /// init sets the table and object names first; every ID stays Guid.Empty until it is
        /// assigned or Save generates one.
        /// </summary>
        public FieldWorkOrderFarmEquipment(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo is assigned before Load, which needs its connection string. A missing row leaves
        /// the object cleared rather than throwing.
        /// </summary>
        public FieldWorkOrderFarmEquipment(DBInfo dbinfo, Guid FieldWorkOrderFarmEquipmentID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FieldWorkOrderFarmEquipmentID);
        }

        private void init()
        {
            TableName = "fieldworkorderfarmequipment";
            ObjectName = "fieldworkorderfarmequipment";
        }

        /// <summary>
        /// Returns true only when the row is found. Otherwise Clear resets everything, including
        /// the ID stored just before the query, so Load(Guid.Empty) returns false with no query
        /// run. Exceptions are logged and reported as false.
        /// </summary>
        public bool Load(Guid FieldWorkOrderFarmEquipmentIDToLoad)
        {
            var returnbool = false;
            try
            {
                FieldWorkOrderFarmEquipmentID = FieldWorkOrderFarmEquipmentIDToLoad;
                if (FieldWorkOrderFarmEquipmentIDToLoad != Guid.Empty)
                {
                    var sqlstr = "SELECT * FROM fieldworkorderfarmequipment WHERE fieldworkorderfarmequipmentid=@fieldworkorderfarmequipmentid";
                    using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(sqlstr, con))
                        {
                            cmd.Parameters.AddWithValue("@fieldworkorderfarmequipmentid", FieldWorkOrderFarmEquipmentIDToLoad);
                            using (var dt = new System.Data.DataTable())
                            {
                                using (var da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);

                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        // Direct Guid casts throw on a stored NULL, and the catch
                                        // below logs that.
                                        FieldWorkOrderID = (Guid)row["fieldworkorderid"];
                                        FarmEquipmentID = (Guid)row["farmequipmentid"];
                                        // ToString on DBNull gives an empty string, so a NULL
                                        // notes column loads as "".
                                        Notes = row["notes"].ToString();
                                        // SQLite integers arrive as Int64, and any nonzero value
                                        // means deleted.
                                        var deletedlong = (Int64)row["deleted"];
                                        Deleted = deletedlong == 0 ? false : true;
                                        returnbool = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        con.Close();
                    }
                }
                // Runs for both the empty-ID case and the not-found case, so no values are left
                // over from an earlier load.
                if (returnbool == false) Clear();
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
            return returnbool;
        }

        /// <summary>
        /// Resets every persisted field and ExistsInDatabase; it is used after a load that finds
        /// nothing and after Delete.
        /// </summary>
        private void Clear()
        {
            FieldWorkOrderFarmEquipmentID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            FarmEquipmentID = Guid.Empty;
            Notes = "";
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// For revisions that already exist, such as received sync data, so no new revision is
        /// recorded.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Local edits record a new revision before the write.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Gives a never-saved object a fresh ID, then looks that ID up: a found row goes to
        /// UpdateSaved, and no row goes to InsertNew. An exception here is logged and rethrown,
        /// while the helpers log and return false.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                // The first Save fixes the object's permanent ID here.
                if (FieldWorkOrderFarmEquipmentID == Guid.Empty)
                    FieldWorkOrderFarmEquipmentID = Guid.NewGuid();

                bool isnew = false;
                string sqlstr = "Select fieldworkorderfarmequipmentid From fieldworkorderfarmequipment WHERE fieldworkorderfarmequipmentid=@fieldworkorderfarmequipmentid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderfarmequipmentid", FieldWorkOrderFarmEquipmentID);
                        using (var dt = new System.Data.DataTable())
                        {
                            using (var da = new SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);

                                // The flag is true when the row exists, which is the update case.
                                if (dt != null && dt.Rows.Count > 0)
                                    isnew = true;

                                if (isnew)//should be update
                                {
                                    returnbool = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    returnbool = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                returnbool = false;
                throw;
            }

            return returnbool;
        }

        /// <summary>
        /// Overwrites all columns of the row by ID, recording a revision first when asked. It
        /// returns false on any exception.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                if (AddRevision) NewRevision();

                var sqlstr = "UPDATE fieldworkorderfarmequipment SET fieldworkorderid=@fieldworkorderid,farmequipmentid=@farmequipmentid,notes=@notes,deleted=@deleted " +
                    " WHERE fieldworkorderfarmequipmentid=@fieldworkorderfarmequipmentid;";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        // Stored as 0 or 1, which Load reads back as false or true.
                        Int64 cDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", cDeleted);
                        cmd.Parameters.AddWithValue("@fieldworkorderfarmequipmentid", FieldWorkOrderFarmEquipmentID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }

                ExistsInDatabase = true;
                returnbool = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldWorkOrderFarmEquipment UpdateSaved Failed: " + ex.ToString());
                returnbool = false;
            }
            return returnbool;
        }

        /// <summary>
        /// Inserts every column under the current ID, recording a revision first when asked. It
        /// returns false on any exception.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                if (AddRevision) NewRevision();

                var sqlstr = "INSERT INTO fieldworkorderfarmequipment" +
                    " (fieldworkorderfarmequipmentid,deleted,fieldworkorderid,notes,farmequipmentid)" +
                    " VALUES (@fieldworkorderfarmequipmentid,@deleted,@fieldworkorderid,@notes,@farmequipmentid);";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        // The parameters are named, so their order here need not match the column
                        // list.
                        cmd.Parameters.AddWithValue("@fieldworkorderfarmequipmentid", FieldWorkOrderFarmEquipmentID);
                        Int64 cDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", cDeleted);
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);

                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                ExistsInDatabase = true;
                returnbool = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldWorkOrderFarmEquipment InsertNew Failed:" + ex.ToString());
                returnbool = false;
            }
            return returnbool;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row is kept with deleted=1. NewDeletedRevision runs first, while the
        /// fields still hold their values.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                if (AddRevision) NewDeletedRevision();

                var timestmpnodote = DateTime.Now.ToUniversalTime();

                var sqlstr = "UPDATE fieldworkorderfarmequipment SET deleted=1 WHERE fieldworkorderfarmequipmentid=@fieldworkorderfarmequipmentid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderfarmequipmentid", FieldWorkOrderFarmEquipmentID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                // After this the IDs are Guid.Empty with Deleted true. A later Save would create a
                // new row under a new ID.
                Clear(); //clear this
                Deleted = true;
                returnbool = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldWorkOrderFarmEquipment Delete Failed: " + ex.ToString());
                returnbool = false;
            }

            return returnbool;
        }
        #endregion public methods
    }
}
