/*
 * Maps one row of the companyfarmsettings SQLite table to an object that links a company to a
 * farm, a sales region and a farm number, and provides the helpers around that table.
 * CompanyFarmSetting loads a row by ID. It saves by checking whether the row exists and then
 * updating or inserting it, and it soft-deletes by setting the deleted column; after each write it
 * raises a change event through DBInfo.CREventSource. CompanyFarmSetting_FastUpdate writes the
 * same columns through a shared, reusable command for batched sync work. The manager class adds
 * Company extension methods that look up settings, and CompanyFarmSetting_Sync turns a loaded row
 * into a version-1 sync object. Methods of CompanyFarmSetting and the manager open and close their
 * own connection from DBInfo.ConnectionString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using NLog;
namespace CropRecordsClientDB
{
    /// <summary>
    ///All the properties for the CompanyFarmSetting 
    /// </summary>

    public class CompanyFarmSetting : BaseRow, CropRecordsPCL.Models.ICompanyFarmSetting 
    {
        /// <summary>Returns the RowID of CompanyFarmSetting.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyFarmSettingID;
        }
        /// <summary>
        /// Hidden from the debugger's variable view, so inspecting the object does not construct a
        /// Company; each read of this property builds a new Company from DBInfo and the current
        /// CompanyID.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Company Company
        {
            get
            {
                return new Company(DBInfo, CompanyID);
            }

        }

        /// <summary>
        /// The primary key; Guid.Empty means the object has no row yet, and SaveObject assigns a
        /// fresh Guid in that case.
        /// </summary>
        public Guid CompanyFarmSettingID {
            get; set; } = Guid.Empty;
        public Guid CompanyID {
            get; set; } = Guid.Empty;
        public Guid FarmID {
            get; set; } = Guid.Empty;
        public Guid CompanySalesRegionID {
            get; set; } = Guid.Empty;
        /// <summary>
        /// Read from and written to the integer farmnumber column as a 64-bit value; Clear resets
        /// it to 0.
        /// </summary>
        public long FarmNumber { get; set; }
    private NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Creates an instance of the CompanyFarmSetting class.
        /// </summary>

        public CompanyFarmSetting(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo; ;
        }

        /// <summary>
        /// Loads immediately; if the ID is empty or has no row, Load clears the object, so
        /// CompanyFarmSettingID comes back as Guid.Empty.
        /// </summary>
        public CompanyFarmSetting(DBInfo dbinfo, Guid CompanyFarmSettingID)
        {
            init();
            DBInfo = dbinfo;
            Load(CompanyFarmSettingID);
        }

        /// <summary>
        /// Both constructors set the table and object names first, before DBInfo is assigned or any
        /// load runs.
        /// </summary>
        private void init()
        {
            TableName = "companyfarmsettings";
            ObjectName = "companyfarmsetting";
        }

        /// <summary>
        /// Chances are, you will not use this method as the Save method, handles it all.
        /// This Loads a CompanyFarmSetting from the database using its CompanyFarmSettingID.
        /// </summary>
        public bool Reload()
        {
            // Rereads the row for the current ID, discarding unsaved changes to the other fields.
            return Load(CompanyFarmSettingID);
        }
        /// <summary>
        /// Returns true only when a row with this ID is found; the ID is set first, and on a miss
        /// Clear resets everything including the ID. Example: Load(Guid.Empty) skips the query,
        /// leaves success false and clears the object. Exceptions are logged and reported as false
        /// instead of being thrown.
        /// </summary>
        public bool Load(Guid CompanyFarmSettingIDToLoad)
        {
            bool success = false;

            try
            {
                CompanyFarmSettingID = CompanyFarmSettingIDToLoad;

                if (CompanyFarmSettingIDToLoad != System.Guid.Empty)
                {
                    string SQL = "SELECT * FROM companyfarmsettings WHERE companyfarmsettingid=@companyfarmsettingid";

                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                        {
                            cmd.Parameters.AddWithValue("@companyfarmsettingid", CompanyFarmSettingIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SQLiteDataAdapter sds = new SQLiteDataAdapter(cmd))
                                {
                                    sds.Fill(dt);

                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            DataRow dr1 = dt.Rows[0];
                                            CompanyID  = (Guid)dr1["companyid"];
FarmID  = (Guid)dr1["farmid"];
CompanySalesRegionID  = (Guid)dr1["companysalesregionid"];
// The casts expect the columns to hold GUIDs and a 64-bit integer; a null or differently typed
// value throws InvalidCastException, which the catch below logs.
FarmNumber  = (long)dr1["farmnumber"];

                                            // deleted is stored as an integer, and any nonzero
                                            // value, not just 1, reads as deleted.
                                            long ldeleted = (long)dr1["deleted"];
                                            Deleted = ldeleted != 0 ? true : false;

                                            success = true;
                                            // Marks the object as backed by a stored row; Clear
                                            // sets this back to false.
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                if (!success)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
            return success;

        }
        /// <summary>
        /// Resets every column property to its default and marks the object as not stored; Delete
        /// calls this and then sets Deleted again afterwards.
        /// </summary>
        private void Clear()
        {

  CompanyFarmSettingID = System.Guid.Empty;  
  CompanyID = System.Guid.Empty;  
  FarmID = System.Guid.Empty;  
  CompanySalesRegionID = System.Guid.Empty;  
  FarmNumber = 0;  
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// This will save changes, or create a new record.
        /// </summary>
        public bool Save(Revision revision)
        {
            // Saves without calling NewRevision; the sync factory calls this overload with the
            // revision it built from the received data.
            return SaveObject(false);
        }
        public bool Save()
        {
            // Calls NewRevision before the update or insert.
            return SaveObject(true);
        }

        /// <summary>
        /// Chooses update or insert by querying for the ID, so the same call both creates and
        /// modifies rows. The lookup connection stays open while UpdateSaved or InsertNew opens a
        /// second connection of its own. Those two catch their own errors and return false, so only
        /// failures in the lookup reach the catch here, where they are logged and rethrown.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool success = false;
            try
            {
                // An object created with the DBInfo-only constructor gets its key here, so after
                // the first Save the caller can read the new ID from CompanyFarmSettingID.
                if (CompanyFarmSettingID == System.Guid.Empty)
                {
                    CompanyFarmSettingID = System.Guid.NewGuid();
                }

                bool bfound = false;

                string SQL = "Select companyfarmsettingid From companyfarmsettings WHERE companyfarmsettingid=@companyfarmsettingid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {                                   
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyfarmsettingid", CompanyFarmSettingID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter sds = new SQLiteDataAdapter(cmd))
                            {
                                sds.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        bfound = true;
                                    }
                                }

                                if (bfound)
                                {
                                    success = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    success = InsertNew(AddRevision);
                                }

                            }
                        }
                    }

                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                success = false;
                throw;
            }
            return success;
        }

        /// <summary>
        /// Writes every column except the key, then raises an Update event; on failure it logs and
        /// returns false.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string SQL = "UPDATE companyfarmsettings SET companyid=@companyid,farmid=@farmid,companysalesregionid=@companysalesregionid,farmnumber=@farmnumber,deleted=@deleted " +
                      " WHERE companyfarmsettingid=@companyfarmsettingid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                     using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {

                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
cmd.Parameters.AddWithValue("@farmid", FarmID);
cmd.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionID);
cmd.Parameters.AddWithValue("@farmnumber", FarmNumber);

                        // The boolean is stored as 1 or 0, the integer form that Load reads back.
                        cmd.Parameters.AddWithValue("@deleted", Deleted ? 1:0);
                        cmd.Parameters.AddWithValue("@companyfarmsettingid", CompanyFarmSettingID);
cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }

                ExistsInDatabase = true;

                // The event is optional: with no event source attached, the write still returns
                // true.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyFarmSetting_Changed(this.CompanyFarmSettingID, this.CompanyID, this.FarmID, CREventTypeVerb.Update);
                }

                success = true;
            }
            catch (Exception ex)
            {
                logger.Error("CompanyFarmSetting UpdateSaved Failed: " + ex.ToString());
                success = false;
            }
            return success;
        }



        /// <summary>
        /// Inserts the full row under the current key and raises a Create event; on failure it logs
        /// and returns false.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                // Parameters are bound by name, so the order in which they are added below need
                // not match the column list.
                string SQL = "INSERT INTO companyfarmsettings (companyfarmsettingid,deleted,companyid,farmid,companysalesregionid,farmnumber) VALUES (@companyfarmsettingid,@deleted,@companyid,@farmid,@companysalesregionid,@farmnumber);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
cmd.Parameters.AddWithValue("@farmid", FarmID);
cmd.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionID);
cmd.Parameters.AddWithValue("@farmnumber", FarmNumber);

                        cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@companyfarmsettingid", CompanyFarmSettingID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                success = true;

                // ExistsInDatabase is already true here, so it stays true even if an event handler
                // throws and the method returns false.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyFarmSetting_Changed(this.CompanyFarmSettingID, this.CompanyID, this.FarmID, CREventTypeVerb.Create);
                }
            }
            catch (Exception ex)
            {
                logger.Error("CompanyFarmSetting InsertNew Failed:" + ex.ToString());
                success = false;

            }
            return success;
        }
        /// <summary>
        /// Soft-deletes and records a deleted revision; see Delete(bool).
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Marks the row deleted instead of removing it, then clears the object so it no longer
        /// points at any row. Example: after deleting a setting with ID X, CompanyFarmSettingID is
        /// Guid.Empty and Deleted is true, while table row X has deleted=1 and keeps its other
        /// columns.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool success = false;
            try
            {
                if(AddRevision)
                {
                    NewDeletedRevision();
                }
                // The IDs are kept before Clear runs, so the Destroy event carries the IDs of the
                // removed record.
                Guid CompanyFarmSetting_ID = CompanyFarmSettingID;
                Guid CompanyFarmSetting_CompanyID = CompanyID; 
                Guid CompanyFarmSetting_FarmID = FarmID;
                
                string SQL = "UPDATE companyfarmsettings SET deleted=1 WHERE companyfarmsettingid=@companyfarmsettingid";
             
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyfarmsettingid", CompanyFarmSettingID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Clear sets Deleted to false, so it has to run before the next line for the
                // object to report itself deleted.
                Clear();
                Deleted = true;
                success = true;


                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanyFarmSetting_Changed(CompanyFarmSetting_ID, CompanyFarmSetting_CompanyID, CompanyFarmSetting_FarmID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                logger.Error("CompanyFarmSetting Delete Failed: " + ex.ToString());
                success = false;

            }
            return success;
        }
    }

    /// <summary>
    /// A plain field holder that writes one row during a sync batch without loading it first; it
    /// does not read the database and raises no change events.
    /// </summary>
    public class CompanyFarmSetting_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {        

        public Guid CompanyFarmSettingID = Guid.Empty;
public Guid CompanyID = Guid.Empty;
public Guid FarmID = Guid.Empty;
public Guid CompanySalesRegionID = Guid.Empty;
public long FarmNumber;
        public bool Deleted;
        /// <summary>
        /// The key that identifies this row among batched updates.
        /// </summary>
        public Guid UniqueRowID { get { return CompanyFarmSettingID; } }
        /// <summary>
        /// Defaults to the table name; CompareTo orders batched updates by this value.
        /// </summary>
        private string _TableName = "companyfarmsettings";
        public string TableName { get { return _TableName; } set { _TableName = value; } }
        

        /// <summary>
        /// Writes this row with the wrapper's first command. With ReuseCommand false, any old
        /// command is disposed and a new one is built with six parameters added in a fixed order.
        /// With ReuseCommand true, the existing command and its parameters are used as they are, so
        /// the first call for a wrapper must pass false. The values below are set by position, so
        /// indexes 0 to 5 must follow the order in which the parameters are added.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
 
            if (!ReuseCommand)
            {
                //Clenup old command, 
                if (commandWrapperSQLite.Cmd1 == null)
                {

                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();

                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
 
                // INSERT OR REPLACE makes the write an upsert: a conflicting row is replaced in
                // full, so every column is rewritten from these fields, including zeros and empty
                // GUIDs.
                string SQL = "INSERT OR REPLACE INTO companyfarmsettings (companyfarmsettingid,deleted,companyid,farmid,companysalesregionid,farmnumber) VALUES (@companyfarmsettingid,@deleted,@companyid,@farmid,@companysalesregionid,@farmnumber);";
                cmd.CommandText = SQL;

                var parameterCompanyFarmSettingID = cmd.CreateParameter();
                var parameterDeleted = cmd.CreateParameter();
                var parameterCompanyID = cmd.CreateParameter();
var parameterFarmID = cmd.CreateParameter();
var parameterCompanySalesRegionID = cmd.CreateParameter();
var parameterFarmNumber = cmd.CreateParameter();

                parameterCompanyFarmSettingID.ParameterName = "@companyfarmsettingid";
                parameterDeleted.ParameterName = "@deleted";
                parameterCompanyID.ParameterName = "@companyid";
parameterFarmID.ParameterName = "@farmid";
parameterCompanySalesRegionID.ParameterName = "@companysalesregionid";
parameterFarmNumber.ParameterName = "@farmnumber";

                cmd.Parameters.Add(parameterCompanyFarmSettingID);
                cmd.Parameters.Add(parameterDeleted);
                cmd.Parameters.Add(parameterCompanyID);
cmd.Parameters.Add(parameterFarmID);
cmd.Parameters.Add(parameterCompanySalesRegionID);
cmd.Parameters.Add(parameterFarmNumber);

            }

            cmd.Parameters[0].Value = CompanyFarmSettingID;
            // Stored as a long 1 or 0, the same form Load reads.
            long lDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = lDeleted;
            cmd.Parameters[2].Value = CompanyID;
cmd.Parameters[3].Value = FarmID;
cmd.Parameters[4].Value = CompanySalesRegionID;
cmd.Parameters[5].Value = FarmNumber;
cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Orders batched updates by table name with a logical string comparison, so sorting a list
        /// groups rows of the same table together.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Holds the same three IDs that CompanyFarmSetting_Changed receives: the setting key, the
    /// company and the farm.
    /// </summary>
    public class CompanyFarmSetting_EventArgs : CR_EventArgs
    {
        public Guid CompanyID = Guid.Empty;        
        public Guid CompanyFarmSettingID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        
    }

    /// <summary>
    /// Handles functions related to CompanyFarmSettings
    /// </summary>
    public static class CompanyFarmSetting_Manager
    {
        /// <summary>
        /// Returns all settings of the company ordered by ID, including deleted rows, since the
        /// query does not filter on the deleted column; the list is empty when none match. The IDs
        /// are collected and the connection closed before any setting is loaded, because each
        /// constructor call runs Load on its own connection. With N rows this makes one query plus
        /// N loads.
        /// </summary>
        public static List<CompanyFarmSetting> CompanyFarmSettings(this Company company)
        {
            List<CompanyFarmSetting> list = new List<CompanyFarmSetting>();
            List<Guid> settingIDs = new List<Guid>();

            string SQL = "SELECT companyfarmsettingid FROM companyfarmsettings WHERE companyid=@companyid order by companyfarmsettingid";

            using (SQLiteConnection cn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SQLiteDataAdapter sds = new SQLiteDataAdapter(cmd))
                        {
                            sds.Fill(dt);
                            if (dt != null)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid companyfarmsettingid = (Guid)dr["companyfarmsettingid"];
                                    settingIDs.Add(companyfarmsettingid);
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }

            foreach(var CompanyFarmSettingID in settingIDs)
            {
                list.Add(new CompanyFarmSetting(company.DBInfo,CompanyFarmSettingID));    
            }

            return list;
        }


        /// <summary>
        /// Returns the first setting for the company and farm in ID order, or null when there is
        /// none; deleted rows are not excluded.
        /// </summary>
        public static CompanyFarmSetting CompanyFarmSetting(this Company company, Farm_Desktop farm)
        {
            CompanyFarmSetting companyfarmsetting = null;
            string SQL = "SELECT companyfarmsettingid FROM companyfarmsettings WHERE companyid=@companyid and farmid=@farmid order by companyfarmsettingid";

            using (SQLiteConnection cn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SQLiteDataAdapter sds = new SQLiteDataAdapter(cmd))
                        {
                            sds.Fill(dt);
                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                   
                                    Guid companyfarmsettingid = (Guid)dt.Rows[0]["companyfarmsettingid"];
                                    companyfarmsetting = new CompanyFarmSetting(company.DBInfo,companyfarmsettingid);
                           
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return companyfarmsetting;
        }
    }


    /// <summary>
    /// Marked with the table name for revision sync; LatestVersion 1 in the constructor matches the
    /// Obj_CompanyFarmSetting_V1 object that ToSyncObject builds.
    /// </summary>
    [Attribute_SyncObjectName_Revision("companyfarmsettings")]
    public class CompanyFarmSetting_Sync : IObj_Sync
    {
        public CompanyFarmSetting_Sync()
        {
            ObjectName = "companyfarmsetting";
            ObjectNamePlural = "companyfarmsettings";
            LatestVersion = 1; //Set to the latest version.
        }

        /// <summary>
        /// Loads the row named by the revision and builds the outgoing sync object from it.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {           
            CompanyFarmSetting CompanyFarmSetting = new CompanyFarmSetting(revision.DBInfo, revision.RowID);
            // If the row was not found, Load cleared the ID to Guid.Empty; restoring it here keeps
            // the revision's ID on the sync object.
            CompanyFarmSetting.CompanyFarmSettingID = revision.RowID;
            return ToSyncObject(CompanyFarmSetting, revision);
        }


        /// <summary>
        /// Returns a V1 sync object, or null if anything in the conversion throws, since the catch
        /// swallows the exception.
        /// </summary>
        public object ToSyncObject(CompanyFarmSetting companyfarmsetting,Revision revision)
        {
            object retobj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_CompanyFarmSetting_V1 CompanyFarmSetting = new CropRecordsPCL.Sync.Obj_CompanyFarmSetting_V1();
                CompanyFarmSetting.CompanyFarmSettingID = companyfarmsetting.CompanyFarmSettingID;
                // For a deleted row or a delete revision only the ID is sent; the other fields
                // stay at their defaults.
                if ((companyfarmsetting.Deleted == false) && (revision.Deleted == false))
                {
                    CompanyFarmSetting.CompanyID = companyfarmsetting.CompanyID;
CompanyFarmSetting.FarmID = companyfarmsetting.FarmID;
CompanyFarmSetting.CompanySalesRegionID = companyfarmsetting.CompanySalesRegionID;
CompanyFarmSetting.FarmNumber = companyfarmsetting.FarmNumber;
                }
                retobj = CompanyFarmSetting;
            }
            catch
            {
            }
            return retobj;
        }
    }



}
