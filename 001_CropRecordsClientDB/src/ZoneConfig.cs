/*
 * Maps one zoneconfigs row to an object that loads, upserts and retires itself; the row holds a
 * name, description, abbreviation and obsolete and deleted flags. Each database step opens its own
 * connection inside lock(typeof(DatabaseLocker)), so steps guarded by that lock run one at a time.
 * Nothing here catches exceptions, so database and conversion errors reach the caller. SaveObject
 * checks for the ID, then calls UpdateSaved or InsertNew, and each of these takes the lock
 * separately. AddRevision decides whether NewRevision runs first.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class ZoneConfig : BaseRow, IZoneConfig
    {
        /// <summary>
        /// RowID is ZoneConfigID, which stays Guid.Empty until loaded or saved.
        /// </summary>
        public override Guid RowID() { return ZoneConfigID; }

        public bool Obsolete { get; set; }
        public Guid ZoneConfigID { get; set; } = Guid.Empty;
        public string Abbrev { get; set; } = "";
        public string Description { get; set; } = "";
        public string ZoneConfigName { get; set; } = "";
        

        public ZoneConfig(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo is set before Load, which reads its connection string; an unmatched ID leaves the
        /// object cleared.
        /// </summary>
        public ZoneConfig(DBInfo dbinfo, Guid zoneconfigID)
        {
            init();
            DBInfo = dbinfo;
            Load(zoneconfigID);
        }

        private void init()
        {
            TableName = "zoneconfigs";
            ObjectName = "zoneconfig";
        }
        public bool Reload()
        {
            return Load(ZoneConfigID);
        }

        /// <summary>
        /// Private, so outside code reloads only through Reload or the constructor. On an empty ID
        /// or no row, ClearObject resets every field and false is returned. String columns go
        /// through ToString, so a NULL text column becomes "".
        /// </summary>
        private bool Load(Guid zoneconfigID)
        {
            bool rval = false;

            if (zoneconfigID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM zoneconfigs WHERE zoneconfigid=@zoneconfigid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                        {
                            command.Parameters.AddWithValue("@zoneconfigid", zoneconfigID);
                            cn.Open();
                            using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    ZoneConfigID = zoneconfigID;
                                    ZoneConfigName = dr["zoneconfigname"].ToString();
                                    Description = dr["description"].ToString();
                                    Abbrev = dr["abbrev"].ToString();
                                    // Flags are 0/1 integers read as long; a NULL throws
                                    // InvalidCastException to the caller.
                                    long obsolete = (long)dr["obsolete"];
                                    Obsolete = obsolete != 0;
                                    long deleted = (long)dr["deleted"];
                                    Deleted = deleted != 0;
                                    rval = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }

            if (!rval) { ClearObject(); }
            return rval;
        }

        /// <summary>
        /// Resets every field including Deleted and Obsolete, unlike WeedZoneConfig's Clear, which
        /// leaves the flags.
        /// </summary>
        private void ClearObject()
        {
            ZoneConfigID = Guid.Empty;
            ZoneConfigName = "";
            Description = "";
            Abbrev = "";
            Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Returns nothing; failures surface only as exceptions.
        /// </summary>
        public void Save() //Only save new revisions when saving manually
        {
            SaveObject(true);
        }

        /// <summary>
        /// rev is unused; false keeps an incoming revision from creating another one.
        /// </summary>
        public void Save(Revision rev) //Never save new revisions when saving from rev
        {
            SaveObject(false);
        }



        /// <summary>
        /// A fresh object gets a new Guid here and so takes the insert path; an existing ID leads
        /// to an update of every column.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (ZoneConfigID == Guid.Empty) { ZoneConfigID = Guid.NewGuid(); } //If we really really need an ID, give it one

            bool ExistsAlready = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Select zoneconfigid From zoneconfigs WHERE zoneconfigid=@zoneconfigid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);

                        using (var da = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0) { ExistsAlready = true; } //see if we need to insert or update
                        }
                    }
                    cn.Close();
                }
            }

            if (ExistsAlready)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }


        /// <summary>
        /// NewRevision runs before the lock and the UPDATE and is not undone if the UPDATE throws.
        /// All five columns are rewritten from the current fields.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            //We're going to update regardless -> this will keep our revisions up to date whether needs to be updated or not, and the updated time below is irrelevant.

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE zoneconfigs SET zoneconfigname=@zoneconfigname,description=@description,abbrev=@abbrev,obsolete=@obsolete,deleted=@deleted " +
                    " WHERE zoneconfigid=@zoneconfigid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@zoneconfigname", ZoneConfigName);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@abbrev", Abbrev);
                        long obsolete = Obsolete ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);

                        command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                        long deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }


        /// <summary>
        /// Same ordering as UpdateSaved; ExistsInDatabase is set only after ExecuteNonQuery
        /// returns.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO zoneconfigs (zoneconfigid,zoneconfigname,description,abbrev,obsolete,deleted) " +
                    "VALUES (@zoneconfigid,@zoneconfigname,@description,@abbrev,@obsolete,@deleted);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        command.Parameters.AddWithValue("@zoneconfigname", ZoneConfigName);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@abbrev", Abbrev);
                        command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);

                        long obsolete = Obsolete ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsolete);
                        long deleted = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted);

                        command.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }


        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Retires rather than removes: the UPDATE sets obsolete=1 and leaves the deleted column
        /// unchanged, while the object itself ends cleared with Deleted true. NewDeletedRevision
        /// runs first, while ZoneConfigID still holds the row's ID.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string sql = "Update zoneconfigs set obsolete = 1 WHERE zoneconfigid=@zoneconfigid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        command.Parameters.AddWithValue("@zoneconfigid", ZoneConfigID);
                        command.ExecuteNonQuery();
                        // ClearObject runs after the UPDATE because the UPDATE needs ZoneConfigID;
                        // it also resets Deleted, which is why Deleted is set again at the end.
                        ClearObject();
                    }
                    cn.Close();
                }
            }
            Deleted = true;
        }







    }


}
