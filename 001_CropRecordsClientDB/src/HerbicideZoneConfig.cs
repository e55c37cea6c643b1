/*
 * Maps one row of the herbicidezoneconfigs table, which links a herbicide ID to a zone config ID,
 * onto an object that can be loaded, saved and soft-deleted in SQLite. Constructing it with an ID
 * calls Load, which fills the fields or clears them when no row matches. SaveObject chooses
 * between UPDATE and INSERT by first querying for the row's ID, and Delete marks the row with
 * deleted=1 instead of removing it. Each operation opens its own connection from
 * DBInfo.ConnectionString. Failures are logged through NLog and reported as a false return rather
 * than thrown.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class HerbicideZoneConfig : BaseRow, IHerbicideZoneConfig
    {
        /// <summary>
        /// Returns the key that identifies this row; it stays Empty until SaveObject generates a
        /// Guid or Load finds the row.
        /// </summary>
        public override Guid RowID()
        {
            return HerbicideZoneConfigID;
        }

        public Guid HerbicideZoneConfigID { get; set; } = System.Guid.Empty;
        public Guid HerbicideID { get; set; } = System.Guid.Empty;
        public Guid ZoneConfigID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Every write stores this as an integer column, 1 for true and 0 for false, and Load turns
        /// any non-zero value back into true.
        /// </summary>
        public bool Obsolete { get; set; }

        /// <summary>
        /// Leaves all IDs Empty, so the first save inserts a row under a newly generated ID.
        /// </summary>
        public HerbicideZoneConfig(DBInfo dbinfo)
        {
            init();

            this.DBInfo = dbinfo;
        }


        /// <summary>
        /// If no row matches, Load clears the object and HerbicideZoneConfigID ends up Empty rather
        /// than the requested value, so callers that need the ID must set it again after
        /// construction.
        /// </summary>
        public HerbicideZoneConfig(DBInfo dbinfo, Guid HerbicideZoneConfigID)
        {
            init();

            this.DBInfo = dbinfo;

            Load(HerbicideZoneConfigID);

        }
        void init()
        {
            TableName = "herbicidezoneconfigs";
            ObjectName = "herbicidezoneconfig";
        }

        /// <summary>
        /// Saves with AddRevision true, so NewRevision runs before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Saves with AddRevision false, so this call creates no revision of its own.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }


        /// <summary>
        /// Returns true when the insert or update ran. A missing ID is generated first, so the
        /// object always has a key before the existence check. Example: with an Empty ID a new Guid
        /// is made, the SELECT finds no row, and InsertNew runs.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {


            bool result = false;
            try
            {
                if (HerbicideZoneConfigID == System.Guid.Empty)
                {
                    HerbicideZoneConfigID = System.Guid.NewGuid();
                }

                bool BExists = false;

                // The existence check runs on its own connection, which is closed before the
                // update or insert opens another one.
                string SQL = "Select herbicidezoneconfigid From herbicidezoneconfigs WHERE herbicidezoneconfigid=@herbicidezoneconfigid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@herbicidezoneconfigid", HerbicideZoneConfigID);

                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    BExists = true;
                                }
                            }
                        }

                    }
                    cn.Close();
                }

                if (BExists)
                {
                    result = UpdateSaved(AddRevision);
                }
                else
                {
                    result = InsertNew(AddRevision);
                }
            }
            catch (Exception err)
            {
                // Any exception, including one from the existence check, is logged here and the
                // method returns false.
                NLog.LogManager.GetCurrentClassLogger().Error(err.ToString());
            }
            return result;
        }

        public bool Reload()
        {
            return Load(HerbicideZoneConfigID);
        }

        /// <summary>
        /// Returns true only when a row with the given ID was found and copied into the fields; an
        /// Empty ID skips the query entirely.
        /// </summary>
        public bool Load(Guid HerbicideZoneConfigIDToLoad)
        {
            bool result = false;
            try
            {
                if (HerbicideZoneConfigIDToLoad != System.Guid.Empty)
                {
                    string SQL = "SELECT * FROM herbicidezoneconfigs WHERE herbicidezoneconfigid=@herbicidezoneconfigid";

                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                        {

                            cmd.Parameters.AddWithValue("@herbicidezoneconfigid", HerbicideZoneConfigIDToLoad);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    adapter.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];
                                        {
                                            HerbicideZoneConfigID = HerbicideZoneConfigIDToLoad;
                                            // The ID columns are read as text and then parsed, so
                                            // a value that is not a valid Guid throws and ends up
                                            // in the catch.
                                            HerbicideID = Guid.Parse(dr["herbicideid"].ToString());
                                            ZoneConfigID = Guid.Parse(dr["zoneconfigid"].ToString());
                                            // SQLite integer columns come back as long, so the
                                            // direct cast expects an integer value; any non-zero
                                            // value counts as true.
                                            long delInt = (long)dr["deleted"];
                                            Deleted = delInt != 0;

                                            long obsoleteInt = (long)dr["obsolete"];
                                            Obsolete = obsoleteInt != 0;


                                            result = true;
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }

                }
                // Reached with result false when the ID was Empty or no row matched, which leaves
                // the IDs Empty and ExistsInDatabase false.
                if (result == false)
                {
                    Clear();
                }

            }
            catch (Exception err)
            {
                // An exception skips Clear, so any fields set before the failure keep their new
                // values.
                NLog.LogManager.GetCurrentClassLogger().Error(err.ToString());
            }
            return result;
        }

        /// <summary>
        /// Overwrites both link IDs and both flags of the row that matches HerbicideZoneConfigID.
        /// When AddRevision is true, NewRevision runs before the SQL, so it is called even if the
        /// UPDATE then fails.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string SQL = "UPDATE herbicidezoneconfigs SET zoneconfigid=@zoneconfigid,herbicideid=@herbicideid,obsolete=@obsolete,deleted=@deleted";
                SQL += " WHERE herbicidezoneconfigid=@herbicidezoneconfigid;";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                        cmd.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        cmd.Parameters.AddWithValue("@herbicidezoneconfigid", HerbicideZoneConfigID);
                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        long obsolete = Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;


                result = true;
            }
            catch (Exception err)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(err.ToString());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Writes all five columns for a row that is not yet present. As in UpdateSaved,
        /// NewRevision runs before the INSERT when it is requested.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string SQL = "INSERT INTO herbicidezoneconfigs (herbicidezoneconfigid,zoneconfigid,herbicideid,obsolete,deleted) ";
                SQL += "VALUES (@herbicidezoneconfigid,@zoneconfigid,@herbicideid,@obsolete,@deleted);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {

                        cmd.Parameters.AddWithValue("@herbicidezoneconfigid", HerbicideZoneConfigID);

                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        long obsolete = Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);

                        cmd.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                        cmd.Parameters.AddWithValue("@herbicideid", HerbicideID);


                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                result = true;
            }
            catch (Exception err)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(err.ToString());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resets the three IDs and ExistsInDatabase; Deleted and Obsolete keep their values.
        /// </summary>
        void Clear()
        {
            HerbicideZoneConfigID = System.Guid.Empty;
            ZoneConfigID = System.Guid.Empty;
            HerbicideID = System.Guid.Empty;

            ExistsInDatabase = false;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft-deletes the row by setting deleted=1, after calling NewDeletedRevision when
        /// AddRevision is true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                string SQL = "Update herbicidezoneconfigs set deleted=1 WHERE herbicidezoneconfigid=@herbicidezoneconfigid";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {

                        cmd.Parameters.AddWithValue("@herbicidezoneconfigid", HerbicideZoneConfigID);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Clear runs after the update, so the object loses the row's ID and a later Reload
                // returns false. Deleted is set afterwards because Clear does not change it.
                Clear();
                Deleted = true;
                result = true;
            }
            catch (Exception err)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(err.ToString());
                result = false;
            }

            return result;
        }
    }
}
