/*
 * Maps one row of the SQLite crops table onto a Crop object, keeping the row's columns in
 * properties. Rows are loaded by id or by partial name, saved by checking whether the id exists
 * and then updating or inserting, and deleted by setting the row's obsolete flag. Each database
 * step opens its own connection inside a lock on typeof(DatabaseLocker). Writes can record a
 * revision first and then notify DBInfo.CREventSource when one is set. DBInfo must be assigned
 * before any load, save or delete, and the parameterless constructor does not assign it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Every string property starts as "" and CropID starts as Guid.Empty, so an unloaded or
    /// cleared Crop reads as empty values rather than nulls.
    /// </summary>
    public class Crop : BaseRow, ICrop, IObvaTraperties
    {

        /// <summary>
        /// Gives the base row its identity, so revision and sync code sees the crop's CropID as the
        /// row id.
        /// </summary>
        public override Guid RowID()
        {
            return CropID;
        }
        
        public bool Obsolete { get; set; }
        public string PlantStandUnit { get; set; }

        #region Variables

        /// <summary>
        /// Guid.Empty means the crop has no row yet; SaveObject swaps it for a new Guid before it
        /// writes.
        /// </summary>
        public Guid CropID { get; set; } = Guid.Empty;
        public string CropGroup { get; set; } = "";
        public string PlantGroup { get; set; } = "";
        public string CropName { get; set; } = "";
        public string Country { get; set; } = "";
        public string PlantStands { get; set; } = "";
        public string VRShortName { get; set; } = "";
        public string VRFertLimitGroup { get; set; } = "";
        public string VRPrescFileShortName { get; set; } = "";

        #endregion

        #region Initialization

        public Crop()
        {
            init();
        }

        public Crop(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once; if no row matches, the object is cleared and CropID is left as
        /// Guid.Empty, so a later Save inserts a new row under a fresh Guid instead of updating.
        /// </summary>
        public Crop(DBInfo dbinfo, Guid cropID)
        {
            init();
            DBInfo = dbinfo;
            Load(cropID);
        }

        /// <summary>
        /// Looks the crop up by a partial, wildcarded name; see LoadByName for which row wins when
        /// several match.
        /// </summary>
        public Crop(DBInfo dbinfo, string cropName)
        {
            init();
            DBInfo = dbinfo;
            LoadByName(cropName);
        }

        /// <summary>
        /// Sets the table and object names on the base row; every constructor calls it before
        /// anything else.
        /// </summary>
        private void init()
        {
            TableName = "crops";
            ObjectName = "crop";
        }
        
        #endregion

        #region Data Access

        /// <summary>
        /// Re-reads the row for the current CropID, which replaces any unsaved edits; if CropID is
        /// Guid.Empty the object is cleared and false is returned.
        /// </summary>
        public bool Reload()
        {
            return Load(CropID);
        }

        /// <summary>
        /// Returns true and fills every property from the first matching row, or returns false and
        /// clears the object when the id is empty or no row exists.
        /// </summary>
        bool Load(Guid cropID)
        {
            bool IsFound = false;

            // An empty id skips the query entirely and falls through to ClearObject.
            if (cropID != Guid.Empty)
            {

                // Every database step in this class takes the same type-wide lock, so crop reads
                // and writes from different instances run one at a time.
                lock (typeof(DatabaseLocker))
                {
                    var sqlcommand = "SELECT * FROM crops WHERE cropid=@cropid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand(sqlcommand, connection))
                        {
                            cmd.Parameters.AddWithValue("@cropid", cropID);

                            using (var da = new SRSQLiteDataAdapter(cmd,TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    // The id comes from the argument rather than the row, since
                                    // the query already matched on it.
                                    CropID = cropID;
                                    CropName = dr["crop"].ToString();
                                    PlantGroup = dr["plantgroup"].ToString();
                                    CropGroup = dr["cropgroup"].ToString();
                                    // The obsolete and deleted columns must hold integers: they
                                    // are unboxed straight to long, and a NULL or other type
                                    // throws instead of reading as false.
                                    Obsolete = (long) dr["obsolete"] != 0;
                                    Deleted = (long) dr["deleted"] != 0;
                                    Country = dr["country"].ToString();
                                    PlantStands = dr["plantstands"].ToString();
                                    PlantStandUnit = dr["plantstandunit"].ToString();
                                    VRShortName = dr["vrshortname"].ToString();
                                    VRFertLimitGroup = dr["vrfertlimitgroup"].ToString();
                                    VRPrescFileShortName = dr["vrprescfileshortname"].ToString();
                                    
                                    IsFound = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // Clearing on a miss keeps a stale id and old values from surviving a failed load.
            if (IsFound == false)
            {
                ClearObject();
            }

            return IsFound;
        }

        /// <summary>
        /// Matches with LIKE '%name%', so any crop whose name contains the text qualifies; "corn"
        /// matches "Sweet Corn" as well as "Corn". SQLite's LIKE ignores ASCII case by default.
        /// Only the first returned row is used, and the query has no ORDER BY.
        /// </summary>
        bool LoadByName(string crop)
        {
            bool IsFound = false;

            // Only the empty string is skipped here; a null name is not caught by this check.
            if (crop != string.Empty)
            {
                lock (typeof(DatabaseLocker))
                {

                    var sqlcommand = "SELECT * FROM crops WHERE crop LIKE @crop;";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand(sqlcommand, connection))
                        {
                            cmd.Parameters.AddWithValue("@crop", "%" + crop + "%");

                            using (var da = new SRSQLiteDataAdapter(cmd,TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    // Unlike Load, the id is read back from the row because the
                                    // caller supplied only a name; Guid.Parse throws if the stored
                                    // value is not a valid Guid.
                                    CropID = Guid.Parse(dr["cropid"].ToString());
                                    CropName = dr["crop"].ToString();
                                    PlantGroup = dr["plantgroup"].ToString();
                                    CropGroup = dr["cropgroup"].ToString();
                                    Obsolete = (long) dr["obsolete"] != 0;
                                    Deleted = (long) dr["deleted"] != 0;
                                    Country = dr["country"].ToString();
                                    PlantStands = dr["plantstands"].ToString();
                                    PlantStandUnit = dr["plantstandunit"].ToString();
                                    VRShortName = dr["vrshortname"].ToString();
                                    VRFertLimitGroup = dr["vrfertlimitgroup"].ToString();
                                    VRPrescFileShortName = dr["vrprescfileshortname"].ToString();
                                    IsFound = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }


            if (IsFound == false)
            {
                ClearObject();
            }

            return IsFound;
        }

        /// <summary>
        /// Resets every column-backed property to its constructor default and marks the object as
        /// not in the database. DBInfo, TableName and ObjectName are left alone.
        /// </summary>
        void ClearObject()
        {
            CropID = Guid.Empty;
            CropName = "";
            PlantGroup = "";
            CropGroup = "";
            Country = "";
            PlantStands = "";
            PlantStandUnit = "";
            VRShortName = "";
            VRFertLimitGroup = "";
            VRPrescFileShortName = "";
            Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;


        }

        #endregion

        #region Revision

        /// <summary>
        /// Saves and records a revision, and always returns true.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Saves without recording a new revision; the passed revision is not read.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        #endregion

        #region Update, Insert, Save, Delete

        /// <summary>
        /// Upserts the row: a lookup on CropID decides between UpdateSaved and InsertNew, and true
        /// is returned either way. Errors from the database propagate as exceptions rather than a
        /// false result.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {

            // A brand-new crop gets its id here, so the existence check below finds nothing and
            // the row is inserted.
            if (CropID == Guid.Empty)
            {
                CropID = Guid.NewGuid();
            }

            bool IsFound = false;

            // The lock covers only the lookup; UpdateSaved and InsertNew take it again for their
            // own writes.
            lock (typeof(DatabaseLocker))
            {
                string sqlcommand = @"Select cropid From crops WHERE cropid=@cropid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sqlcommand, connection))
                    {
                        connection.Open();

                        cmd.Parameters.AddWithValue("@cropid", CropID);

                        using (var da = new SRSQLiteDataAdapter(cmd,TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                IsFound = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }



            if (IsFound == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);

            }

            return true;
        }

        /// <summary>
        /// Rewrites every column for the row keyed by CropID, marks the object as existing, and
        /// raises an Update event.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written.
            if (AddRevision == true)
            {
                NewRevision();
            }
            
            lock (typeof(DatabaseLocker))
            {
                var sqlcommand = @"UPDATE crops SET crop=@crop,plantgroup=@plantgroup,cropgroup=@cropgroup,obsolete=@obsolete,deleted=@deleted,country=@country,plantstands=@plantstands,plantstandunit=@plantstandunit,vrshortname=@vrshortname,vrfertlimitgroup=@vrfertlimitgroup,vrprescfileshortname=@vrprescfileshortname  WHERE cropid=@cropid;";

                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sqlcommand, connection))
                    {

                        cmd.Parameters.AddWithValue("@crop", CropName);
                        cmd.Parameters.AddWithValue("@plantgroup", PlantGroup);
                        cmd.Parameters.AddWithValue("@cropgroup", CropGroup);

                        // SQLite has no boolean type, so each flag is stored as 0 or 1 in a long.
                        long temp;
                        if (Obsolete == true)
                        {
                            temp = 1;
                        }
                        else
                        {
                            temp = 0;
                        }

                        cmd.Parameters.AddWithValue("@obsolete", temp);


                        cmd.Parameters.AddWithValue("@cropid", CropID);

                        if (Deleted == true)
                        {
                            temp = 1;
                        }
                        else
                        {
                            temp = 0;
                        }

                        cmd.Parameters.AddWithValue("@deleted", temp);
                        
                        cmd.Parameters.AddWithValue("@country", Country);
                        cmd.Parameters.AddWithValue("@plantstands", PlantStands);
                        cmd.Parameters.AddWithValue("@plantstandunit", PlantStandUnit);
                        cmd.Parameters.AddWithValue("@vrshortname", VRShortName);
                        cmd.Parameters.AddWithValue("@vrfertlimitgroup", VRFertLimitGroup);
                        cmd.Parameters.AddWithValue("@vrprescfileshortname", VRPrescFileShortName);

                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;





                // The change event fires only when an event source is attached and runs while the
                // database lock is still held.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Crop_Changed(CropID, CREventTypeVerb.Update);
                }



            }
        }

        /// <summary>
        /// Writes a new row with every column and raises a Create event. A row with the same cropid
        /// already present makes the insert fail on the primary key, so SaveObject's existence
        /// check must come first.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }
            
            lock (typeof(DatabaseLocker))
            {
         
                var sqlcommand = @"INSERT INTO crops (cropid,crop,plantgroup,cropgroup,obsolete,deleted,country,plantstands,plantstandunit,vrshortname,vrfertlimitgroup,vrprescfileshortname) VALUES (@cropid,@crop,@plantgroup,@cropgroup,@obsolete,@deleted,@country,@plantstands,@plantstandunit,@vrshortname,@vrfertlimitgroup,@vrprescfileshortname);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sqlcommand, connection))
                    {
                        cmd.Parameters.AddWithValue("@crop", CropName);
                        cmd.Parameters.AddWithValue("@plantgroup", PlantGroup);
                        cmd.Parameters.AddWithValue("@cropgroup", CropGroup);
                        cmd.Parameters.AddWithValue("@country", Country);
                        cmd.Parameters.AddWithValue("@plantstands", PlantStands);
                        cmd.Parameters.AddWithValue("@plantstandunit", PlantStandUnit);
                        cmd.Parameters.AddWithValue("@vrshortname", VRShortName);
                        cmd.Parameters.AddWithValue("@vrfertlimitgroup", VRFertLimitGroup);
                        cmd.Parameters.AddWithValue("@vrprescfileshortname", VRPrescFileShortName);
                        cmd.Parameters.AddWithValue("@cropid", CropID);

                        long temp;
                        if (Obsolete == true)
                        {
                            temp = 1;
                        }
                        else
                        {
                            temp = 0;
                        }

                        cmd.Parameters.AddWithValue("@obsolete", temp);

                        if (Deleted == true)
                        {
                            temp = 1;
                        }
                        else
                        {
                            temp = 0;
                        }

                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }


                ExistsInDatabase = true;



                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Crop_Changed(CropID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Deletes and records a deleted-revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft-deletes by setting obsolete = 1 on the row; the deleted column is not changed in
        /// the database. Afterward the object is cleared, its Deleted flag is set to true, and true
        /// is returned.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewDeletedRevision();
            }

            // The id is copied before ClearObject sets CropID to Guid.Empty, so the Destroy event
            // can still name the crop that was removed.
            Guid tempID = CropID;
            lock (typeof(DatabaseLocker))
            {
                var sqlcommand = @"Update crops set obsolete = 1 WHERE cropid=@cropid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sqlcommand, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@cropid", CropID);
                        cmd.ExecuteNonQuery();
                        // Clearing also sets Deleted to false, so the Deleted assignment after the
                        // lock must come after this call.
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.Crop_Changed(tempID, CREventTypeVerb.Destroy);
            }

            return Deleted;


        }



        #endregion

    }
}
