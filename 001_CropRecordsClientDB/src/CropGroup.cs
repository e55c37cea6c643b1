/*
 * Maps one row of the cropgroups table to an object that can load, save and soft-delete itself.
 * Each operation opens its own connection from DBInfo.ConnectionString, logs exceptions through
 * NLog and reports success as a bool instead of throwing. SaveObject chooses between UPDATE and
 * INSERT by first checking whether the ID is already present. Save() records a revision through
 * the base class, while Save(Revision) does not. Delete only sets deleted=1, so the row stays and
 * a later save of the same ID takes the update path.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using NLog;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    public class CropGroup : BaseRow, ICropGroup
    {
        /// <summary>
        /// Guid.Empty means no ID has been assigned yet; SaveObject assigns a new GUID in that
        /// case.
        /// </summary>
        public Guid CropGroupID { get; set; } = Guid.Empty;
        public string CropGroupName { get; set; } = "";

        /// <summary>
        /// Creates an empty group that is not yet in the database; call Save to store it.
        /// </summary>
        public CropGroup(DBInfo dbinfo) : base()
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row right away. If the ID is empty or no row matches, Load clears the fields,
        /// leaving CropGroupID as Guid.Empty.
        /// </summary>
        public CropGroup(DBInfo dbinfo, Guid CropGroupID) : base()
        {
            init();
            DBInfo = dbinfo;
            Load(CropGroupID);
        }

        /// <summary>
        /// Sets the table and object names the base class uses; both constructors call it before
        /// DBInfo is set.
        /// </summary>
        void init()
        {
            TableName = "cropgroups";
            ObjectName = "cropgroup";
        }

        /// <summary>
        /// Supplies the base class with this row's key.
        /// </summary>
        public override Guid RowID()
        {
            return CropGroupID;
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Used by the sync factory; passes false so the base class records no new revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Example: a fresh object with an empty ID gets a new GUID, the lookup finds no row, and
        /// InsertNew runs. Saving a soft-deleted group finds its row and runs UpdateSaved. Returns
        /// false if any step throws.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool successfulSave = false;
            try
            {
                // Because the ID is generated before the lookup, a new object always takes the
                // insert path.
                if (CropGroupID == Guid.Empty)
                {
                    CropGroupID = Guid.NewGuid();
                }

                bool ExistsInDB = false;
                string qry = "Select cropgroupid From cropgroups WHERE cropgroupid=@cropgroupid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                    {
                        cmd.Parameters.AddWithValue("@cropgroupid", CropGroupID);

                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    ExistsInDB = true;
                                }
                                else
                                {
                                    ExistsInDB = false;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                if (ExistsInDB)
                {
                    //UPDATE
                    successfulSave = UpdateSaved(AddRevision);
                }
                else
                {
                    //INSERT
                    successfulSave = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                // Only lookup failures reach this catch, since UpdateSaved and InsertNew catch and
                // log their own exceptions.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return successfulSave;
        }


        /// <summary>
        /// Returns true only when a row was found. An empty ID or a missing row clears the fields.
        /// An exception is logged without calling Clear.
        /// </summary>
        public bool Load(Guid CropGroupIDToLoad)
        {
            bool successfulLoad = false;
            try
            {
                if (CropGroupIDToLoad != Guid.Empty)
                {
                    string qry = "SELECT * FROM cropgroups WHERE cropgroupid=@cropgroupid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                        {
                            cmd.Parameters.AddWithValue("@cropgroupid", CropGroupIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    adapter.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow row = dt.Rows[0];
                                        CropGroupID = CropGroupIDToLoad;
                                        CropGroupName = row["cropgroupname"].ToString();
                                        // deleted is read as a 64-bit integer, and any nonzero
                                        // value counts as deleted.
                                        long val7 = (long)row["deleted"];
                                        Deleted = ((val7 != 0) ? true : false);
                                        successfulLoad = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                if (!successfulLoad)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return successfulLoad;
        }

        /// <summary>
        /// When AddRevision is true, the revision is recorded before the UPDATE runs. cropgroupname
        /// and deleted are rewritten from the current fields.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool successfulSave = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string qry = "UPDATE cropgroups SET cropgroupname=@cropgroupname,deleted=@deleted  WHERE cropgroupid=@cropgroupid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                    {
                        cmd.Parameters.AddWithValue("@cropgroupname", CropGroupName);
                        cmd.Parameters.AddWithValue("@cropgroupid", CropGroupID);
                        long val6 = (Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", val6);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Marks the object as stored in the database.
                ExistsInDatabase = true;
                successfulSave = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                successfulSave = false;
            }
            return successfulSave;
        }

        /// <summary>
        /// Uses a plain INSERT, so it relies on SaveObject having found no row with this ID. A
        /// duplicate key would throw and be logged as a failed save.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool successfulSave = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string qry = "INSERT INTO cropgroups (cropgroupid,cropgroupname,deleted) VALUES (@cropgroupid,@cropgroupname,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                    {
                        cmd.Parameters.AddWithValue("@cropgroupid", CropGroupID);
                        long val6 = (Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", val6);
                        cmd.Parameters.AddWithValue("@cropgroupname", CropGroupName);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                successfulSave = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                successfulSave = false;
            }
            return successfulSave;
        }

        /// <summary>
        /// Resets the ID, the name and ExistsInDatabase, but leaves Deleted untouched.
        /// </summary>
        void Clear()
        {
            CropGroupID = Guid.Empty;
            CropGroupName = "";
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Same as Delete(true): a deleted revision is recorded.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Records a deleted revision first when AddRevision is true, then sets deleted=1 in place.
        /// Afterwards the object is cleared, so CropGroupID is Guid.Empty while Deleted is true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool DeleteSuccessful = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                string qry = "Update cropgroups set deleted=1 WHERE cropgroupid=@cropgroupid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                    {
                        cmd.Parameters.AddWithValue("@cropgroupid", CropGroupID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                Clear();
                Deleted = true;
                DeleteSuccessful = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                DeleteSuccessful = false;
            }
            return DeleteSuccessful;
        }
    }
}
