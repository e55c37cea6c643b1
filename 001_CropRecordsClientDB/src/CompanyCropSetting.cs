/*
 * Maps one row of the SQLite companycropsettings table onto an object that can be loaded, saved
 * and soft-deleted. Both constructors set the table and object names first, and the id constructor
 * then calls Load, which fills every field or, when no row matches, clears them all, the id
 * included. Save checks whether the id already exists and routes to UpdateSaved or InsertNew.
 * Those methods and Delete each open their own connection, store the two booleans as 0/1 integers,
 * and notify DBInfo.CREventSource with Update, Create or Destroy when it is set. The two Save
 * overloads differ only in whether NewRevision is called before writing.
 */
using CropRecordsPCL.Models;
using ExcelDataReader;
using Newtonsoft.Json;
using NLog;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CompanyCropSetting : BaseRow, ICompanyCropSetting
    {
        /// <summary>
        /// Gives the base class this row's key, which is Guid.Empty after a failed Load or a
        /// Delete, and before the first save assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyCropSettingID;
        }

        /// <summary>
        /// Builds a new Company from DBInfo and CompanyID on every read, so each access reflects
        /// whatever CompanyID holds at that moment.
        /// </summary>
        public Company Company
        {
            get
            {
                return new Company(DBInfo, CompanyID);
            }
        }

        NLog.Logger logger = LogManager.GetCurrentClassLogger();

        public Guid CompanyCropSettingID { get; set; } = Guid.Empty;

        public Guid CompanyID { get; set; } = Guid.Empty;

        public Guid CropID { get; set; } = Guid.Empty;

        public string VRShortName { get; set; } = "";

        public string VRFertLimitGroup { get; set; } = "";

        public string VRPrescFileShortName { get; set; } = "";

        /// <summary>
        /// Persisted as an integer column: false is written as 0 and true as 1, and on load any
        /// nonzero value reads as true.
        /// </summary>
        public bool Favorite { get; set; } = false;

        /// <summary>
        /// Touches no database; CompanyCropSettingID stays Guid.Empty, so the first Save generates
        /// a new id and inserts.
        /// </summary>
        public CompanyCropSetting(DBInfo dbinfo)
        {
            init();

            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once. If the row is missing, the object ends up cleared with an empty id, so a
        /// caller that must keep the id has to assign it again afterwards, as the sync code here
        /// does.
        /// </summary>
        public CompanyCropSetting(DBInfo dbinfo, Guid CompanyCropSettingID)
        {
            init();

            DBInfo = dbinfo;

            Load(CompanyCropSettingID);
        }

        /// <summary>
        /// Both constructors call this first so TableName and ObjectName are set before DBInfo is
        /// assigned or a load runs.
        /// </summary>
        private void init()
        {
            TableName = "companycropsettings";
            ObjectName = "companycropsetting";
        }

        /// <summary>
        /// Re-reads the current id. If the row has vanished, Clear sets the id to Guid.Empty, so a
        /// later Reload cannot find that row again.
        /// </summary>
        public bool Reload()
        {
            return Load(CompanyCropSettingID);
        }

        /// <summary>
        /// Returns true only when a row was found and copied. An empty id skips the query and ends
        /// in Clear. Errors are logged and reported as false rather than thrown.
        /// </summary>
        public bool Load(Guid CompanyCropSettingIDToLoad)
        {
            bool bReturn = false;
            try
            {
                // Storing the id before the query keeps it on success; the Clear further down
                // undoes it on a miss.
                CompanyCropSettingID = CompanyCropSettingIDToLoad;
                if (CompanyCropSettingIDToLoad != Guid.Empty)
                {
                    var cmdText = "SELECT * FROM companycropsettings WHERE companycropsettingid=@companycropsettingid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(cmdText, conn))
                        {
                            cmd.Parameters.AddWithValue("@companycropsettingid", CompanyCropSettingIDToLoad);
                            using (DataTable dTable = new DataTable())
                            {
                                using (var sqlAdapter = new SQLiteDataAdapter(cmd))
                                {
                                    sqlAdapter.Fill(dTable);
                                    if (dTable != null && dTable.Rows.Count > 0)
                                    {
                                        // The filter is on the key, so only the first row is read.
                                        DataRow dr = dTable.Rows[0];
                                        CompanyID = (Guid)dr["companyid"];
                                        CropID = (Guid)dr["cropid"];
                                        VRShortName = dr["vrshortname"].ToString();
                                        VRFertLimitGroup = dr["vrfertlimitgroup"].ToString();
                                        VRPrescFileShortName = dr["vrprescfileshortname"].ToString();

                                        // SQLite returns integer columns as Int64, so the value is
                                        // unboxed as long before mapping: 0 becomes false, and any
                                        // other value, such as 1, becomes true.
                                        var l = (long)dr["favorite"];
                                        if (l == 0)
                                        {
                                            Favorite = false;
                                        }
                                        else
                                        {
                                            Favorite = true;
                                        }

                                        
                                        // Deleted uses the same 0/nonzero mapping as favorite.
                                        var _l = (Int64)dr["deleted"];
                                        if (_l == 0)
                                        {
                                            Deleted = false;
                                        }
                                        else
                                        {
                                            Deleted = true;
                                        }

                                        bReturn = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }

                        conn.Close();
                    }
                }
                // Reached both for an empty id and for an id with no row, and leaves every field
                // at its default.
                if (bReturn == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }

            return bReturn;

        }
        /// <summary>
        /// Resets every persisted field plus Deleted and ExistsInDatabase, so a cleared object that
        /// is saved again gets a fresh id from SaveObject.
        /// </summary>
        private void Clear()
        {
            CompanyCropSettingID = Guid.Empty;
            CompanyID = Guid.Empty;
            CropID = Guid.Empty;
            VRShortName = "";
            VRFertLimitGroup = "";
            VRPrescFileShortName = "";
            Favorite = false;

            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Passes false, so this object records no revision; the V1 factory's direct path calls
        /// this after building the revision itself.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Records a new revision before the write.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Gives an empty id a new Guid, then runs a key-only SELECT to choose UPDATE or INSERT.
        /// Example: a fresh object with Guid.Empty gets a new id, finds no row and inserts, while a
        /// loaded object finds its row and updates. This method logs and rethrows its errors, but
        /// UpdateSaved and InsertNew catch their own, so their failures show up only as a false
        /// return.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool bReturn = false;
            try
            {
                if (CompanyCropSettingID == Guid.Empty)
                {
                    CompanyCropSettingID = Guid.NewGuid();
                }
                //determine insert or update?

                bool UpdateRecord = false;
                var cmdText = "Select companycropsettingid From companycropsettings WHERE companycropsettingid=@companycropsettingid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(cmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@companycropsettingid", CompanyCropSettingID);
                        using (DataTable dTable = new DataTable())
                        {
                            using (var sqlAdapter = new SQLiteDataAdapter(cmd))
                            {
                                sqlAdapter.Fill(dTable);

                                if (dTable != null && dTable.Rows.Count > 0)
                                {
                                    UpdateRecord = true;
                                }
                                // The chosen write opens a second connection while this one is
                                // still open.
                                if (UpdateRecord)
                                {
                                    bReturn = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    bReturn = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                bReturn = false;
                throw;
            }

            return bReturn;
        }
        /// <summary>
        /// Optionally records a revision, then overwrites every column of the row, marks the object
        /// as existing and raises an Update change event. Any failure is logged and returns false.
        /// </summary>
        private Boolean UpdateSaved(bool AddRevision)
        {
            bool bReturn = false;
            try
            {

                if (AddRevision)
                {
                    NewRevision();
                }


                var cmdText = "UPDATE companycropsettings SET companyid=@companyid,cropid=@cropid,vrshortname=@vrshortname,vrfertlimitgroup=@vrfertlimitgroup,vrprescfileshortname=@vrprescfileshortname,favorite=@favorite,deleted=@deleted  WHERE companycropsettingid=@companycropsettingid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(cmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@cropid", CropID);
                        cmd.Parameters.AddWithValue("@vrshortname", VRShortName);
                        cmd.Parameters.AddWithValue("@vrfertlimitgroup", VRFertLimitGroup);
                        cmd.Parameters.AddWithValue("@vrprescfileshortname", VRPrescFileShortName);
                        // Booleans are written as 0/1 integers, matching how Load reads them back.
                        long l = Favorite == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@favorite", l);

                        long _l = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", _l);

                        cmd.Parameters.AddWithValue("@companycropsettingid", CompanyCropSettingID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyCropSetting_Changed(CompanyCropSettingID, CompanyID, CropID, CREventTypeVerb.Update);
                }
                bReturn = true;
            }
            catch (Exception ex)
            {
                logger.Error("CompanyCropSetting UpdateSaved Failed: " + ex.ToString());
                bReturn = false;
            }
            return bReturn;
        }
        /// <summary>
        /// Binds the same fields as UpdateSaved but inserts the row and raises a Create event. The
        /// deleted flag is written too, so an object already marked deleted is inserted as deleted.
        /// </summary>
        private Boolean InsertNew(bool AddRevision)
        {
            bool bReturn = false;
            try
            {

                if (AddRevision)
                {
                    NewRevision();
                }

                var cmdText = "INSERT INTO companycropsettings (companycropsettingid,deleted,companyid,cropid,vrshortname,vrfertlimitgroup,vrprescfileshortname,favorite) VALUES (@companycropsettingid,@deleted,@companyid,@cropid,@vrshortname,@vrfertlimitgroup,@vrprescfileshortname,@favorite);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(cmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@cropid", CropID);
                        cmd.Parameters.AddWithValue("@vrshortname", VRShortName);
                        cmd.Parameters.AddWithValue("@vrfertlimitgroup", VRFertLimitGroup);
                        cmd.Parameters.AddWithValue("@vrprescfileshortname", VRPrescFileShortName);
                        long l = Favorite == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@favorite", l);

                        long _l = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", _l);

                        cmd.Parameters.AddWithValue("@companycropsettingid", CompanyCropSettingID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                bReturn = true;

                // The event fires only after the insert and the flag updates have succeeded.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyCropSetting_Changed(CompanyCropSettingID, CompanyID, CropID, CREventTypeVerb.Create);
                }
            }
            catch (Exception ex)
            {
                logger.Error("CompanyCropSetting InsertNew Failed:" + ex.ToString());
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Soft-deletes and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Marks the row deleted instead of removing it, then clears this object so that only
        /// Deleted stays true, with an empty id and ExistsInDatabase false. Passing false skips
        /// NewDeletedRevision.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool bReturn = false;
            try
            {

                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                //store these values in case async delete to prevent null
                Guid _CropSettingID = CompanyCropSettingID;
                Guid _CompanyID = CompanyID;
                Guid _CropID = CropID;

                var cmdText = "UPDATE companycropsettings SET deleted=1 WHERE companycropsettingid=@companycropsettingid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(cmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@companycropsettingid", CompanyCropSettingID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Clear empties the id fields, which is why the Destroy event below uses the
                // copies taken earlier. Deleted is set again here because Clear resets it.
                Clear();
                Deleted = true;
                bReturn = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyCropSetting_Changed(_CropSettingID, _CompanyID, _CropID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                logger.Error("CompanyCropSetting Delete Failed: " + ex.ToString());
                bReturn = false;
            }
            return bReturn;
        }
    }
}
