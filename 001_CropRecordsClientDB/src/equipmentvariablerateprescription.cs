/*
 * Maps one row of the equipmentvariablerateprescriptions table, which links an equipment machine
 * controller to a variable rate prescription, onto a BaseRow object. The ID constructor calls
 * Load, which fills the fields from SQLite or, when the row is missing, resets them through Clear.
 * Both Save overloads go through SaveObject, which gives the object an ID if needed, checks
 * whether the row exists and then calls UpdateSaved or InsertNew. The flag they pass decides
 * whether NewRevision is called first. Delete marks the row deleted instead of removing it, and
 * each database access opens its own connection from DBInfo.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class EquipmentVariableRatePrescription : BaseRow, IEquipmentVariableRatePrescription
    {
        /// <summary>
        /// Records the exceptions caught in Load and in the save and delete paths.
        /// </summary>
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// BaseRow identifies the row by this object's own ID, which is Guid.Empty until a load or
        /// save sets it.
        /// </summary>
        public override Guid RowID()
        {
            return EquipmentVariableRatePrescriptionID;
        }

        #region Attributes
        /// <summary>
        /// Guid.Empty marks an object with no row yet, and SaveObject replaces it with a new GUID.
        /// </summary>
        public Guid EquipmentVariableRatePrescriptionID { get; set; } = Guid.Empty;

        /// <summary>
        /// UserHasWriteAccess uses this to find the equipment whose write access governs the link.
        /// </summary>
        public Guid EquipmentMachineControllerID { get; set; } = Guid.Empty;

        public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;
        #endregion

        #region Upstream objects

        /// <summary>
        /// Each get builds a new VariableRatePrescription from DBInfo and the current
        /// VariableRatePrescriptionID, and nothing is cached.
        /// </summary>
        public VariableRatePrescription VariableRatePrescription
        {
            get
            {
                return new VariableRatePrescription(DBInfo, VariableRatePrescriptionID);
            }
        }
        #endregion
        /// <summary>
        /// Creates an unloaded object whose ID stays Guid.Empty until Save assigns one.
        /// </summary>
        public EquipmentVariableRatePrescription(DBInfo dbinfo)
        {
            init();

            DBInfo = dbinfo;
        }

        /// <summary>
        /// init must run first so the table and object names are set, and DBInfo must be set before
        /// Load because Load opens its connection from it.
        /// </summary>
        public EquipmentVariableRatePrescription(DBInfo dbinfo, Guid EquipmentVariableRatePrescriptionID)
        {
            init();

            DBInfo = dbinfo;

            Load(EquipmentVariableRatePrescriptionID);
        }

        void init()
        {
            TableName = "equipmentvariablerateprescriptions";
            ObjectName = "equipmentvariablerateprescription";

        }

        /// <summary>
        /// Returns true only when a row with the given non-empty ID is found. Otherwise Clear
        /// resets every field, including the ID just stored, and ExistsInDatabase becomes false.
        /// </summary>
        public bool Load(Guid EquipmentVariableRatePrescriptionIDToLoad)
        {
            bool Success = false;
            try
            {
                // The ID is stored before the lookup, and a failed lookup undoes this through
                // Clear.
                EquipmentVariableRatePrescriptionID = EquipmentVariableRatePrescriptionIDToLoad;

                if (EquipmentVariableRatePrescriptionIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM equipmentvariablerateprescriptions WHERE equipmentvariablerateprescriptionid=@equipmentvariablerateprescriptionid";

                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {

                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@equipmentvariablerateprescriptionid", EquipmentVariableRatePrescriptionIDToLoad);
                            using (System.Data.DataTable dt = new System.Data.DataTable())
                            {
                                using (var adapter = new SQLiteDataAdapter(cmd))
                                {
                                    adapter.Fill(dt);
                                    if ((dt != null) && (dt.Rows.Count > 0))
                                    {
                                        System.Data.DataRow r = dt.Rows[0];

                                        EquipmentMachineControllerID = (Guid)r["equipmentmachinecontrollerid"];
                                        VariableRatePrescriptionID = (Guid)r["variablerateprescriptionid"];

                                        // The deleted column is read as a 64-bit integer, and any
                                        // non-zero value counts as deleted: 0 gives false, while 1
                                        // or 2 give true.
                                        long deleted = (long)r["deleted"];
                                        Deleted = deleted == 0 ? false : true;

                                        Success = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                if (Success == false)
                {
                    Clear();
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller sees only false and Clear
                // is not run on this path.
                logger.Error(e.ToString());
                //otherwise just return success=false
            }
            return Success;
        }

        /// <summary>
        /// Returns the object to the unloaded state, with all three IDs set to Guid.Empty, not
        /// deleted and not in the database.
        /// </summary>
        void Clear()
        {
            EquipmentVariableRatePrescriptionID = Guid.Empty;
            EquipmentMachineControllerID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Incoming sync revisions use this overload; it passes false, so NewRevision is not called
        /// for the write.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Local edits use this overload, which calls NewRevision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        private bool SaveObject(bool AddRevision)
        {
            bool Success = false;
            try
            {
                // A new object gets a fresh GUID here, so the insert always has a key and the ID
                // stays on the object after saving.
                if (EquipmentVariableRatePrescriptionID == Guid.Empty)
                {
                    EquipmentVariableRatePrescriptionID = System.Guid.NewGuid();
                }

                bool Exists = false;

                // Existence is checked by ID alone, without looking at the deleted flag, so saving
                // a soft-deleted row updates it rather than inserting a second one.
                string sqlselect = "Select equipmentvariablerateprescriptionid From equipmentvariablerateprescriptions WHERE equipmentvariablerateprescriptionid=@equipmentvariablerateprescriptionid";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlselect, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentvariablerateprescriptionid", EquipmentVariableRatePrescriptionID);
                        using (System.Data.DataTable dt = new System.Data.DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(cmd))
                            {
                                adapter.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    Exists = true;
                                }

                                if (Exists)
                                {
                                    // UpdateSaved and InsertNew open their own connections while
                                    // this one is still open.
                                    Success = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    Success = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                Success = false;
                // Only errors from the existence check reach this handler, and they are rethrown
                // after logging. UpdateSaved and InsertNew catch their own errors and return
                // false.
                throw;
            }
            return Success;
        }

        private bool UpdateSaved(bool AddRevision)
        {
            bool Success = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }


                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    string sqlupdate = "UPDATE equipmentvariablerateprescriptions SET equipmentmachinecontrollerid=@equipmentmachinecontrollerid,variablerateprescriptionid=@variablerateprescriptionid,deleted=@deleted  WHERE equipmentvariablerateprescriptionid=@equipmentvariablerateprescriptionid;";

                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlupdate, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerID);
                        cmd.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);

                        // Stored as 1 or 0 to match the integer that Load reads back.
                        long _Deleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", _Deleted);

                        cmd.Parameters.AddWithValue("@equipmentvariablerateprescriptionid", EquipmentVariableRatePrescriptionID);

                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }





                // Set once the UPDATE ran without throwing; an UPDATE that matched no row still
                // counts as success.
                ExistsInDatabase = true;
                Success = true;
            }
            catch (Exception e)
            {
                logger.Error("EquipmentVariableRatePrescription UpdateSaved Failed: " + e.ToString());
                Success = false;
            }
            return Success;
        }
        private bool InsertNew(bool AddRevision)
        {
            bool Success = false;
            try
            {
                // InsertNew is reached only when SaveObject found no row with this ID, which is
                // why a plain INSERT is used.
                if (AddRevision)
                {
                    NewRevision();
                }

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    string sqlInsert = "INSERT INTO equipmentvariablerateprescriptions (equipmentvariablerateprescriptionid,deleted,equipmentmachinecontrollerid,variablerateprescriptionid) VALUES (@equipmentvariablerateprescriptionid,@deleted,@equipmentmachinecontrollerid,@variablerateprescriptionid);";

                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlInsert, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentmachinecontrollerid", EquipmentMachineControllerID);
                        cmd.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);
                        long _Deleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", _Deleted);
                        cmd.Parameters.AddWithValue("@equipmentvariablerateprescriptionid", EquipmentVariableRatePrescriptionID);

                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }

                ExistsInDatabase = true;
                Success = true;
            }
            catch (Exception e)
            {
                logger.Error("EquipmentVariableRatePrescription InsertNew Failed:" + e.ToString());
                Success = false;
            }
            return Success;
        }

        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Performs a soft delete that leaves the row in place with deleted=1. When AddRevision is
        /// true, NewDeletedRevision is called before the update.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Success = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                string sql = "UPDATE equipmentvariablerateprescriptions SET deleted=1 WHERE equipmentvariablerateprescriptionid=@equipmentvariablerateprescriptionid";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmentvariablerateprescriptionid", EquipmentVariableRatePrescriptionID);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }

                // Clear resets the IDs and flags and Deleted is then set back to true, so
                // afterwards the object reports deleted but no longer holds its ID; a later Save
                // would give it a new GUID.
                Clear();
                Deleted = true;
                Success = true;

            }
            catch (Exception e)
            {
                logger.Error("EquipmentVariableRatePrescription Delete Failed: " + e.ToString());
                Success = false;
            }
            return Success;
        }
    }
}
