/*
 * Maps one row of the weedzoneconfigs table to an object that loads, saves and soft-deletes
 * itself; each row links a weed ID to a zone config ID and carries obsolete and deleted flags.
 * Each database step opens its own SQLite connection from DBInfo.ConnectionString and closes it
 * again. SaveObject first checks whether the ID is already stored, then calls UpdateSaved or
 * InsertNew. The AddRevision flag decides whether NewRevision runs before the write. Every public
 * database operation catches exceptions, logs them through NLog and reports failure as false
 * instead of throwing.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class WeedZoneConfig : BaseRow, IWeedZoneConfig
    {
        /// <summary>
        /// RowID reports WeedZoneConfigID, which stays Guid.Empty until an ID is loaded or assigned
        /// by SaveObject.
        /// </summary>
        public override Guid RowID() { return WeedZoneConfigID; }

        public bool Obsolete { get; set; }
        public Guid WeedZoneConfigID { get; set; } = Guid.Empty;
        public Guid WeedID { get; set; } = Guid.Empty;
        public Guid ZoneConfigID { get; set; } = Guid.Empty;

        /// <summary>
        /// Creates an empty, unsaved object; init sets TableName and ObjectName on the base row.
        /// </summary>
        public WeedZoneConfig(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the row is missing or the ID is empty, Load clears the object, so WeedZoneConfigID
        /// becomes Guid.Empty and ExistsInDatabase becomes false.
        /// </summary>
        public WeedZoneConfig(DBInfo dbinfo, Guid WeedZoneConfigID)
        {
            init();
            // DBInfo is assigned before Load because Load reads DBInfo.ConnectionString.
            DBInfo = dbinfo;
            Load(WeedZoneConfigID);
        }

        private void init()
        {
            TableName = "weedzoneconfigs";
            ObjectName = "weedzoneconfig";
        }

        /// <summary>
        /// Save returns nothing; call SaveObject directly to get the success flag.
        /// </summary>
        public void Save() //Only save new revisions when saving manually
        {
            SaveObject(true);
        }

        /// <summary>
        /// The rev argument is not used; passing false keeps an incoming revision from creating
        /// another one.
        /// </summary>
        public void Save(Revision rev) //Never save new revisions when saving from rev
        {
            SaveObject(false);
        }


        /// <summary>
        /// Upserts in two steps: a SELECT on the ID decides between UPDATE and INSERT, and each
        /// runs on its own connection. Returns true only if the chosen write succeeded. Any
        /// exception, including one from the existence check, is logged and yields false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool rval = false;
            try //perform update
            {
                // A brand-new Guid finds no stored row, so a fresh object takes the insert path
                // and keeps this ID afterwards.
                if (WeedZoneConfigID == Guid.Empty) { WeedZoneConfigID = Guid.NewGuid(); } //If we really really need an ID, give it one
                bool ExistsAlready = false;

                string sql = "Select weedzoneconfigid From weedzoneconfigs WHERE weedzoneconfigid=@weedzoneconfigid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@weedzoneconfigid", WeedZoneConfigID);
                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                da.Fill(dt);
                                // Any returned row means the ID is already stored; zero rows means
                                // insert.
                                if (dt != null && dt.Rows.Count > 0) { ExistsAlready = true; } //see if we need to insert or update
                            }
                        }
                    }
                    cn.Close();
                }
                if (ExistsAlready)
                {
                    rval = UpdateSaved(AddRevision);
                }
                else
                {
                    rval = InsertNew(AddRevision);
                }

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }

            return rval;

        }




        /// <summary>
        /// Re-reads the row for the current ID. If the row is gone, the object is cleared and the
        /// ID becomes Guid.Empty, so a second Reload returns false without querying.
        /// </summary>
        public bool Reload()
        {
            return Load(WeedZoneConfigID);
        }
        /// <summary>
        /// Fills the fields from the first matching row and sets ExistsInDatabase. On an empty ID
        /// or no matching row, Clear resets the IDs and ExistsInDatabase. If an exception is
        /// thrown, it is logged and false is returned, and fields set before the exception keep
        /// their new values, because Clear is skipped.
        /// </summary>
        public bool Load(Guid WeedZoneConfigIDToLoad)
        {
            bool rval = false;
            try
            {
                if (WeedZoneConfigIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM weedzoneconfigs WHERE weedzoneconfigid=@weedzoneconfigid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        { //this is here for the connectionstring
                            using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                            {
                                command.Parameters.AddWithValue("@weedzoneconfigid", WeedZoneConfigIDToLoad);
                                using (DataTable dt = new DataTable())
                                {
                                    using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                                    {
                                        da.Fill(dt);
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            DataRow dr = dt.Rows[0];
                                            WeedZoneConfigID = WeedZoneConfigIDToLoad;
                                            // A value whose string form is not a Guid throws
                                            // FormatException, which the catch logs.
                                            WeedID = new Guid(dr["weedid"].ToString());
                                            ZoneConfigID = new Guid(dr["zoneconfigid"].ToString());
                                            // The flags are stored as 0/1 integers and read as
                                            // long; a NULL fails the cast and lands in the catch.
                                            long deleted = (long)dr["deleted"];
                                            Deleted = deleted != 0;
                                            long obsolete = (long)dr["obsolete"];
                                            Obsolete = obsolete != 0;

                                            rval = true;
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }

                // Reached only when no exception occurred.
                if (!rval) { Clear(); }

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return rval;
        }



        /// <summary>
        /// Overwrites every stored column from the current fields, whether or not anything changed.
        /// Returns true on success; on any exception it logs and returns false.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool rval = false;
            try

            {
                // NewRevision runs before the UPDATE and is not undone if the UPDATE throws.
                if (AddRevision) { NewRevision(); }
                DateTime currenttime = DateTime.Now.ToUniversalTime();
                //We're going to update regardless -> this will keep our revisions up to date whether needs to be updated or not, and the updated time below is irrelevant.

                string sql = "UPDATE weedzoneconfigs SET zoneconfigid=@zoneconfigid,weedid=@weedid,obsolete=@obsolete,deleted=@deleted " +
                    " WHERE weedzoneconfigid=@weedzoneconfigid;";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    { //this is here for the connectionstring
                        cn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                        {
                            command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                            command.Parameters.AddWithValue("@weedid", WeedID);
                            command.Parameters.AddWithValue("@weedzoneconfigid", WeedZoneConfigID);
                            // Flags are written as 1 or 0, matching how Load reads them back.
                            long deleted = Deleted ? 1 : 0;
                            command.Parameters.AddWithValue("@deleted", deleted);
                            long obsolete = Obsolete ? 1 : 0;
                            command.Parameters.AddWithValue("@obsolete", obsolete);
                            command.ExecuteNonQuery();
                        }

                        cn.Close();
                    }
                }
                ExistsInDatabase = true;
                rval = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                rval = false;
            }
            return rval;
        }


        /// <summary>
        /// Inserts all five columns from the current fields; any exception, such as a constraint
        /// violation, is logged and returns false.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool rval = false;
            try
            {
                if (AddRevision) { NewRevision(); }
                string sql = "INSERT INTO weedzoneconfigs (weedzoneconfigid,zoneconfigid,weedid,obsolete,deleted) " +
                    "VALUES (@weedzoneconfigid,@zoneconfigid,@weedid,@obsolete,@deleted);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    { //this is here for the connectionstring
                        cn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                        {
                            command.Parameters.AddWithValue("@weedzoneconfigid", WeedZoneConfigID);

                            long deleted = Deleted ? 1 : 0;
                            command.Parameters.AddWithValue("@deleted", deleted);

                            long obsolete = Obsolete ? 1 : 0;
                            command.Parameters.AddWithValue("@obsolete", obsolete);


                            command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                            command.Parameters.AddWithValue("@weedid", WeedID);


                            command.ExecuteNonQuery();
                        }

                        cn.Close();
                    }
                }
                // ExistsInDatabase becomes true only after the INSERT has run without throwing.
                ExistsInDatabase = true;
                rval = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                rval = false;
            }
            return rval;
        }


        /// <summary>
        /// Resets only the three IDs and ExistsInDatabase; Deleted and Obsolete keep their values.
        /// </summary>
        private void Clear()
        {
            WeedZoneConfigID = Guid.Empty;

            ZoneConfigID = Guid.Empty;
            WeedID = Guid.Empty;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// This overload always records a deletion revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1. Afterwards the object is
        /// cleared, so WeedZoneConfigID is Guid.Empty and Deleted is true. A later SaveObject would
        /// therefore insert a new row under a fresh ID.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool rval = false;
            try
            {
                // NewDeletedRevision runs before Clear, while WeedZoneConfigID still holds the
                // row's ID.
                if (AddRevision) { NewDeletedRevision(); }
                string sql = "Update weedzoneconfigs set deleted=1 WHERE weedzoneconfigid=@weedzoneconfigid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    { //this is here for the connectionstring
                        cn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                        {
                            command.Parameters.AddWithValue("@weedzoneconfigid", WeedZoneConfigID);
                            command.ExecuteNonQuery();
                        }

                        cn.Close();
                    }
                }
                // Clear wipes the ID, so this object no longer refers to the row it just marked
                // deleted.
                Clear();
                Deleted = true;
                rval = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                rval = false;
            }
            return rval;
        }

    }


}
