/*
 * Keeps one user's admin flag, permission strings and feature-unlock strings, and saves and loads
 * them to the SQLite table userdata. Every string property turns null into "", so the private
 * fields never hold null and can be bound to SQL parameters directly. Each Enabled property is
 * true only when its stored string equals a SHA-256 hash of the user's ID, some of them with a
 * fixed prefix. Save looks for an existing row and then runs an UPDATE or an INSERT. Save() and
 * Delete() first record a revision through the base class, while Save(Revision) does not. Delete
 * marks the row deleted in place and does not remove it.
 */
using System;

using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class UserData : BaseRow, IUserData
    {
        /// <summary>
        /// UserID serves as the row key for the base class and for revisions.
        /// </summary>
        public override Guid RowID()
        {
            return UserID;
        }

        #region Members

        public Guid UserID { get; set; } = Guid.Empty;

        public bool Administrator { get; set; } = false;

        private string adminCropPermissions = "";
        /// <summary>
        /// Every string setter below follows this pattern: null becomes "", so readers and SQL
        /// parameters never see null.
        /// </summary>
        public string AdminCropPermissions
        {
            get
            {
                return adminCropPermissions;
            }
            set
            {
                if (value is null)
                {
                    adminCropPermissions = "";
                }
                else
                {
                    adminCropPermissions = value;
                }
            }
        }

        private string adminWeedPermissions = "";
        public string AdminWeedPermissions
        {
            get
            {
                return adminWeedPermissions;
            }
            set
            {
                if (value is null)
                {
                    adminWeedPermissions = "";
                }
                else
                {
                    adminWeedPermissions = value;
                }
            }
        }

        private string adminHerbicidePermissions = "";
        public string AdminHerbicidePermissions
        {
            get
            {
                return adminHerbicidePermissions;
            }
            set
            {
                if (value is null)
                {
                    adminHerbicidePermissions = "";
                }
                else
                {
                    adminHerbicidePermissions = value;
                }
            }
        }

        private string swatMapsGeneration = "";
        public string SwatMapsGeneration
        {
            get
            {
                return swatMapsGeneration;
            }
            set
            {
                if (value is null)
                {
                    swatMapsGeneration = "";
                }
                else
                {
                    swatMapsGeneration = value;
                }
            }
        }

        /// <summary>
        /// A stored string that is not the hash of this user's ID reads as disabled, including a
        /// hash copied from another user's row.
        /// </summary>
        public bool SwatMapsGenerationEnabled
        {
            get
            {
                // An empty value returns false without computing a hash.
                if (swatMapsGeneration != "")
                {
                    // For UserID g the stored value must equal ToPasswordSHA256(g.ToString()), the
                    // Guid in its default hyphenated form; a changed UserID makes an existing
                    // value stop matching.
                    if (Password_Helper.ToPasswordSHA256(UserID.ToString()) == swatMapsGeneration)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private string qualeVex = "";
        public string QualeVex
        {
            get
            {
                return qualeVex;
            }
            set
            {
                if (value is null)
                {
                    qualeVex = "";
                }
                else
                {
                    qualeVex = value;
                }
            }
        }

        public bool QualeVexEnabled
        {
            get
            {
                if (qualeVex != "")
                {
                    // Same check as SwatMapsGenerationEnabled, except that the literal "QualeVex"
                    // comes before the ID in the hash input, so this value cannot unlock the other
                    // flags.
                    if (Password_Helper.ToPasswordSHA256("QualeVex" + UserID.ToString()) == qualeVex)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private string swatMapBuilder = "";
        public string SwatMapBuilder
        {
            get
            {
                return swatMapBuilder;
            }
            set
            {
                if (value is null)
                {
                    swatMapBuilder = "";
                }
                else
                {
                    swatMapBuilder = value;
                }
            }
        }

        public bool SwatMapBuilderEnabled
        {
            get
            {
                if (swatMapBuilder != "")
                {
                    // The prefix "SwatMapBuilder" keeps this hash different from the other flags'
                    // hashes for the same user.
                    if (Password_Helper.ToPasswordSHA256("SwatMapBuilder" + UserID.ToString()) == swatMapBuilder)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private string _beldavioEmployee = "";
        public string BeldavioEmployee
        {
            get
            {
                return _beldavioEmployee;
            }
            set
            {
                if (value is null)
                {
                    _beldavioEmployee = "";
                }
                else
                {
                    _beldavioEmployee = value;
                }
            }
        }

        public bool BeldavioEmployeeEnabled
        {
            get
            {
                if (_beldavioEmployee != "")
                {
                    // Follows the same prefixed-hash rule as the other Enabled properties, with
                    // its own prefix.
                    if (Password_Helper.ToPasswordSHA256("BeldavioEmployee" + UserID.ToString()) == _beldavioEmployee)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        #endregion

        #region Constructor
        /// <summary>
        /// Sets TableName and ObjectName before DBInfo so the base class sees both identities as
        /// soon as the object exists.
        /// </summary>
        public UserData(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row right away; if no row is found, the object keeps UserDataID as its UserID
        /// and default values, ready to be inserted.
        /// </summary>
        public UserData(DBInfo dbinfo, Guid UserDataID)
        {
            init();
            this.DBInfo = dbinfo;

            Load(UserDataID);
        }

        private void init()
        {
            TableName = "userdata";
            ObjectName = "userdata";
        }

        #endregion

        #region Save
        /// <summary>
        /// Used when the change came with a revision, so no new local revision is created; the
        /// revision argument itself is not read.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        /// <summary>
        /// A local edit: SaveObject(true) records a revision through NewRevision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // Assigns a new ID so that a never-saved object gets a unique key before the existence
            // check runs.
            if (UserID == Guid.Empty)
            {
                UserID = Guid.NewGuid();
            }

            // first saerch to see if already saved.
            bool AlreadyExsits = false;
            // The existence check and the later write take the lock separately, so another writer
            // can get in between the SELECT and the INSERT or UPDATE.
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT userid FROM userdata WHERE userid=@userid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        comm.Parameters.AddWithValue("@userid", UserID);
                        using (var da = new SRSQLiteDataAdapter(comm, TimingLogger))
                        {
                            System.Data.DataTable recordTable = new System.Data.DataTable();
                            da.Fill(recordTable);

                            if (recordTable != null && recordTable.Rows.Count > 0)
                            {
                                AlreadyExsits = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // One matching row means UPDATE; none means INSERT.
            if (AlreadyExsits)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Returns true only when a row was found; in every case UserID ends up equal to
        /// UserIDToLoad.
        /// </summary>
        public bool Load(Guid UserIDToLoad)
        {

            bool Loaded = false;
            // Guid.Empty is never queried and falls straight to the not-loaded branch.
            if (UserIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM userdata WHERE userid=@userid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        comm.Parameters.AddWithValue("@userid", UserIDToLoad);
                        using (System.Data.DataTable recordTable = new System.Data.DataTable())
                        {

                            using (var da = new SRSQLiteDataAdapter(comm, TimingLogger))
                            {
                                da.Fill(recordTable);

                                if (recordTable != null && recordTable.Rows.Count > 0)
                                {
                                    System.Data.DataRow recordRow = recordTable.Rows[0];


                                    UserID = UserIDToLoad;


                                    // admin and deleted are stored as integers, so any non-zero
                                    // value reads as true, for example 2 becomes true and 0
                                    // becomes false.
                                    Int64 int_admin = (Int64)recordRow["admin"];
                                    Administrator = int_admin == 0 ? false : true;

                                    Int64 int_deleted = (Int64)recordRow["deleted"];
                                    Deleted = int_deleted == 0 ? false : true;


                                    // If one of these columns is missing from the row, the indexer
                                    // throws and the catch leaves that field and every field after
                                    // it with their earlier values. A NULL column reads as ""
                                    // because DBNull.ToString() is empty.
                                    try
                                    {
                                        adminCropPermissions = recordRow["admincroppermissions"].ToString();
                                        adminWeedPermissions = recordRow["adminweedpermissions"].ToString();
                                        adminHerbicidePermissions = recordRow["adminherbicidepermissions"].ToString();
                                        swatMapsGeneration = recordRow["swatmapsgeneration"].ToString();
                                        qualeVex = recordRow["qualevex"].ToString();
                                        swatMapBuilder = recordRow["swatmapbuilder"].ToString();
                                        _beldavioEmployee = recordRow["beldavioemployee"].ToString();
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    Loaded = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                GC.Collect();
            }

            // Resets every field, then puts the requested ID back so that a later Save inserts
            // under that ID.
            if (!Loaded)
            {
                ClearObject();
                UserID = UserIDToLoad;
            }


            return Loaded;
        }

        /// <summary>
        /// AddRevision is true only for Save(); the revision is recorded before the row is updated.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE userdata SET admin=@admin,admincroppermissions=@admincroppermissions,adminweedpermissions=@adminweedpermissions,adminherbicidepermissions=@adminherbicidepermissions,swatmapsgeneration=@swatmapsgeneration,qualevex=@qualevex,swatmapbuilder=@swatmapbuilder,beldavioemployee=@beldavioemployee,deleted=@deleted  WHERE userid=@userid;";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {


                        // Booleans are written as 0 or 1 to match the integer reads in Load.
                        Int64 int_admin = Administrator == true ? 1 : 0;
                        comm.Parameters.AddWithValue("@admin", int_admin);
                        comm.Parameters.AddWithValue("@admincroppermissions", adminCropPermissions);
                        comm.Parameters.AddWithValue("@adminweedpermissions", adminWeedPermissions);
                        comm.Parameters.AddWithValue("@adminherbicidepermissions", adminHerbicidePermissions);
                        comm.Parameters.AddWithValue("@swatmapsgeneration", swatMapsGeneration);
                        comm.Parameters.AddWithValue("@qualevex", qualeVex);
                        comm.Parameters.AddWithValue("@swatmapbuilder", swatMapBuilder);
                        comm.Parameters.AddWithValue("@beldavioemployee", _beldavioEmployee);
                        comm.Parameters.AddWithValue("@userid", UserID);

                        Int64 int_deleted = Deleted == true ? 1 : 0;
                        comm.Parameters.AddWithValue("@deleted", int_deleted);


                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Writes all ten columns, so a row inserted here can be read back by Load without NULL
        /// integers in admin or deleted.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO userdata (userid,deleted,admin,admincroppermissions,adminweedpermissions,adminherbicidepermissions,swatmapsgeneration,qualevex,swatmapbuilder,beldavioemployee) VALUES (@userid,@deleted,@admin,@admincroppermissions,@adminweedpermissions,@adminherbicidepermissions,@swatmapsgeneration,@qualevex,@swatmapbuilder,@beldavioemployee);";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        Int64 int_admin = Administrator == true ? 1 : 0;
                        comm.Parameters.AddWithValue("@admin", int_admin);


                        comm.Parameters.AddWithValue("@admincroppermissions", adminCropPermissions);
                        comm.Parameters.AddWithValue("@adminweedpermissions", adminWeedPermissions);
                        comm.Parameters.AddWithValue("@adminherbicidepermissions", adminHerbicidePermissions);
                        comm.Parameters.AddWithValue("@swatmapsgeneration", swatMapsGeneration);
                        comm.Parameters.AddWithValue("@qualevex", qualeVex);
                        comm.Parameters.AddWithValue("@swatmapbuilder", swatMapBuilder);
                        comm.Parameters.AddWithValue("@beldavioemployee", _beldavioEmployee);

                        comm.Parameters.AddWithValue("@userid", UserID);

                        Int64 int_deleted = Deleted == true ? 1 : 0;
                        comm.Parameters.AddWithValue("@deleted", int_deleted);


                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// ExistsInDatabase is set to false here, so a cleared object does not claim to have a row.
        /// </summary>
        private void ClearObject()
        {
            UserID = Guid.Empty;
            Administrator = false;
            UserID = Guid.Empty;
            ExistsInDatabase = false;

            adminCropPermissions = "";
            adminWeedPermissions = "";
            adminHerbicidePermissions = "";
            swatMapsGeneration = "";
            qualeVex = "";
            swatMapBuilder = "";
            _beldavioEmployee = "";
        }

        #endregion

        #region Delete
        /// <summary>
        /// A local delete, so a deleted-revision is recorded.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted = 1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = "Update userdata set deleted = 1 WHERE userid=@userid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        comm.Parameters.AddWithValue("@userid", UserID);
                        comm.ExecuteNonQuery();
                        // Clearing resets UserID to Guid.Empty after the UPDATE has run with the
                        // old ID. Saving this object afterwards would therefore create a row under
                        // a new Guid.
                        ClearObject();
                    }
                    conn.Close();
                }

                // Deleted is set after ClearObject and is the only state left on the object.
                Deleted = true;
            }
        }


        #endregion
    }
}
