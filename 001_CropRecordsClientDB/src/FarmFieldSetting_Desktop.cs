/*
 * Maps one farmfieldsettings row, which links a farm to a field with Active and
 * AutoGenerateWaterMaps flags, onto a BaseRow object. Load reads the row by ID while holding the
 * DatabaseLocker type lock, and calls Clear to reset every field when nothing is found. SaveObject
 * assigns an ID when the object has none, checks whether that row exists, and then calls
 * UpdateSaved or InsertNew. Save() creates a revision first, while Save(Revision) writes without
 * one, and Delete sets deleted=1 on the row instead of removing it. After a successful write,
 * FarmFieldSetting_Changed is raised on DBInfo.CREventSource when one is set; on failure the error
 * is logged and false is returned.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FarmFieldSetting_Desktop : BaseRow, IFarmFieldSetting, IFarmFieldSettingProperties
    {
        /// <summary>
        /// Backing field that Load, Clear and both SQL writes read and set directly, so the column
        /// still round-trips through this class.
        /// </summary>
        private bool _AutoGenerateWaterMaps;

        /// <summary>
        /// Gives BaseRow the setting ID as this object's row key.
        /// </summary>
        public override Guid RowID()
        {
            return FarmFieldSettingID;
        }

        [Obsolete("Not used anymore moved to CropPlantingHydrology")]
        public bool AutoGenerateWaterMaps
        {
            get { return _AutoGenerateWaterMaps; }
            set { _AutoGenerateWaterMaps = value; }
        }

        /// <summary>
        /// Each get builds a new Farm_Desktop from the current FarmID. Setting null stores
        /// Guid.Empty, and only the ID of a non-null value is kept.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(DBInfo, FarmID);
            }

            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
                else
                {
                    FarmID = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Works like Farm: each get builds a new Field from FieldID, and setting null stores
        /// Guid.Empty.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }

            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
                else
                {
                    FieldID = Guid.Empty;
                }
            }
        }

        public Guid FarmFieldSettingID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// New settings start out active, and Clear restores this default.
        /// </summary>
        public bool Active { get; set; } = true;

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Builds an unsaved setting with an empty ID; the first Save gives it a new Guid.
        /// </summary>
        public FarmFieldSetting_Desktop(DBInfo dbinfo)
        {
            // init sets the table and object names before DBInfo is assigned or Load runs.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row at once. If the ID is missing or not found, Clear resets the object, so
        /// FarmFieldSettingID comes back as Guid.Empty.
        /// </summary>
        public FarmFieldSetting_Desktop(DBInfo dbinfo, Guid FarmFieldSettingID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FarmFieldSettingID);
        }
        private void init()
        {
            TableName = "farmfieldsettings";
            ObjectName = "farmfieldsetting";
        }
        /// <summary>
        /// Reads the current ID again. If the row is gone, the object is cleared and this returns
        /// false.
        /// </summary>
        public bool Reload()
        {
            return Load(FarmFieldSettingID);
        }
    
        /// <summary>
        /// Copies the requested ID in first, then queries for it. Soft-deleted rows still load,
        /// with Deleted set to true. Returns true only when a row was read.
        /// </summary>
        public bool Load(Guid FarmFieldSettingIDToLoad)
        {
            bool bReturn = false;
            try
            {
                FarmFieldSettingID = FarmFieldSettingIDToLoad;
                // Guid.Empty skips the query entirely and falls through to Clear.
                if (FarmFieldSettingIDToLoad != Guid.Empty)
                {
                    // Serializes this read with any other code that locks the same DatabaseLocker
                    // type object.
                    lock (typeof(DatabaseLocker))
                    {
                        using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                        {
                            string sqlCmd = "SELECT * FROM farmfieldsettings WHERE farmfieldsettingid=@farmfieldsettingid";
                            cn.Open();
                            using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                            {
                                cmd.Parameters.AddWithValue("@farmfieldsettingid", FarmFieldSettingIDToLoad);
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    DataTable dt = new DataTable();
                                    da.Fill(dt);

                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            DataRow dr = dt.Rows[0];

                                            FarmID = (Guid)dr["farmid"];
                                            FieldID = (Guid)dr["fieldid"];
                                            // SQLite returns INTEGER columns as long, so any
                                            // non-zero value maps to true; for example, 2 becomes
                                            // true and 0 becomes false.
                                            long l0 = (long)dr["active"];
                                            Active = l0 == 0 ? false : true;
                                            long l1 = (long)dr["autogeneratewatermaps"];
                                            _AutoGenerateWaterMaps = l1 == 0 ? false : true;
                                            long l2 = (long)dr["deleted"];
                                            Deleted = l2 == 0 ? false : true;

                                            bReturn = true;
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                            cn.Close();
                        }
                    }
                }
                // If an exception is thrown, this step is skipped, so any fields already read
                // before the failure stay set.
                if (bReturn == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                logger.Error("FarmFieldSetting Load Failed: " + ex.ToString());
                bReturn = false;
            }

            return bReturn;
        }
        private void Clear()
        {
            FarmFieldSettingID = Guid.Empty;
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            Active = true;
            _AutoGenerateWaterMaps = false;
            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// Writes the row without creating a new revision.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Local save: creates a new revision before the row is written.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Insert-or-update. An empty ID is first replaced with a new Guid, so the existence check
        /// that follows finds no row and the object is inserted.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool bReturn = false;
            try
            {
                if (FarmFieldSettingID == Guid.Empty)
                    FarmFieldSettingID = Guid.NewGuid();

                bool bExists = false;
                lock (typeof(DatabaseLocker))
                {
                    string sqlCmd = "Select farmfieldsettingid From farmfieldsettings WHERE farmfieldsettingid=@farmfieldsettingid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                        {
                            cn.Open();

                            cmd.Parameters.AddWithValue("@farmfieldsettingid", FarmFieldSettingID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        bExists = true;
                                    }
                                }
                            }
                            cn.Close();
                        }
                    }
                }

                // The row's existence in the table decides between the two paths; ExistsInDatabase
                // on this object is not consulted.
                if (bExists)
                {
                    bReturn = UpdateSaved(AddRevision);
                }
                else
                {
                    bReturn = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                logger.Error("FarmFieldSetting SaveObject Failed:" + ex.ToString());
            }
            return bReturn;
        }

        /// <summary>
        /// NewRevision runs before the UPDATE and outside the lock. Booleans are written as 0 or 1,
        /// the inverse of the mapping in Load.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool bReturn = false;
            try
            {
                if (AddRevision == true) { NewRevision(); }
                lock (typeof(DatabaseLocker))
                {
                    String sqlCmd = "UPDATE farmfieldsettings SET farmid=@farmid,fieldid=@fieldid,active=@active,autogeneratewatermaps=@autogeneratewatermaps,deleted=@deleted " +
                        " WHERE farmfieldsettingid=@farmfieldsettingid;";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                            cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
                            long l0 = (Active == false ? 0 : 1);
                            cmd.Parameters.AddWithValue("@active", l0);
                            long l1 = (_AutoGenerateWaterMaps == false ? 0 : 1);
                            cmd.Parameters.AddWithValue("@autogeneratewatermaps", l1);
                            long l2 = (Deleted == false ? 0 : 1);
                            cmd.Parameters.AddWithValue("@deleted", l2);
                            cmd.Parameters.AddWithValue("@farmfieldsettingid", this.FarmFieldSettingID);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }

                    // Set only after the statement succeeds; an exception skips it and makes the
                    // method return false.
                    ExistsInDatabase = true;

                    // The event is raised inside the lock, after the connection has closed, and is
                    // tagged Update.
                    if (DBInfo.CREventSource != null)
                    {
                        DBInfo.CREventSource.FarmFieldSetting_Changed(this.FarmID, this.FieldID, this.FarmFieldSettingID, CREventTypeVerb.Update);
                    }
                }
                bReturn = true;
            }
            catch (Exception ex)
            {
                logger.Error("FarmFieldSetting Update Saved Error: " + ex.ToString());
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Writes the same columns as UpdateSaved, with the same 0/1 encoding, and tags the change
        /// event Create.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool bReturn = false;
            try
            {
                if (AddRevision == true) { NewRevision(); }

                lock (typeof(DatabaseLocker))
                {
                    string sqlCmd = "INSERT INTO farmfieldsettings (farmfieldsettingid,deleted,farmid,fieldid,active,autogeneratewatermaps) " +
                        "VALUES (@farmfieldsettingid,@deleted,@farmid,@fieldid,@active,@autogeneratewatermaps);";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                        {
                            cmd.Parameters.AddWithValue("@farmid", FarmID);
                            cmd.Parameters.AddWithValue("@fieldid", FieldID);
                            long l0 = (Active == false ? 0 : 1);
                            cmd.Parameters.AddWithValue("@active", l0);
                            long l1 = (_AutoGenerateWaterMaps == false ? 0 : 1);
                            cmd.Parameters.AddWithValue("@autogeneratewatermaps", l1);
                            long l2 = (Deleted == false ? 0 : 1);
                            cmd.Parameters.AddWithValue("@deleted", l2);
                            cmd.Parameters.AddWithValue("@farmfieldsettingid", this.FarmFieldSettingID);
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                    ExistsInDatabase = true;

                    if (DBInfo.CREventSource != null)
                    {
                        DBInfo.CREventSource.FarmFieldSetting_Changed(this.FarmID, this.FieldID, this.FarmFieldSettingID, CREventTypeVerb.Create);
                    }
                }
                bReturn = true;
            }
            catch (Exception ex)
            {
                logger.Error("FarmFieldSetting InsertNew Failed:" + ex.ToString());
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Sets deleted=1 on the row, then clears this object. Passing false skips the deleted
        /// revision.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool bReturn = false;

            try
            {
                if (AddRevision == true) { NewDeletedRevision(); }

                // The IDs are copied before the update because Clear empties them, and the Destroy
                // event still has to name the farm, field and setting that were removed.
                Guid OldFieldID = this.FieldID;
                Guid OldFarmID = this.FarmID;
                Guid OldFarmFieldSettingID = this.FarmFieldSettingID;

                lock (typeof(DatabaseLocker))
                {
                    string sqlCmd = "Update farmfieldsettings set deleted=1 WHERE farmfieldsettingid=@farmfieldsettingid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                        {
                            cn.Open();
                            cmd.Parameters.AddWithValue("@farmfieldsettingid", FarmFieldSettingID);
                            cmd.ExecuteNonQuery();
                            Clear();
                        }
                        cn.Close();
                    }

                }

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FarmFieldSetting_Changed(OldFarmID, OldFieldID, OldFarmFieldSettingID, CREventTypeVerb.Destroy);
                }

                // Clear reset Deleted to false, so it is set back to true here while the IDs stay
                // empty.
                Deleted = true;
                bReturn = true;
            }
            catch (Exception ex)
            {
                logger.Error("FarmFieldSetting Delete Failed:" + ex.ToString());
                bReturn = false;
            }

            return bReturn;
        }

     
    }
}
