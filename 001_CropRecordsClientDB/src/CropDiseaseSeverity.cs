/*
 * Keeps one severity level of a crop disease in the cropdiseaseseverities SQLite table, with a
 * SortOrder that sets its place among that disease's severities. CropDiseaseSeverity follows a
 * load, save and soft-delete cycle: Load fills the fields from a row or clears them, SaveObject
 * picks UPDATE or INSERT after checking whether the ID exists, and each write can record a
 * revision first and raises a change event through DBInfo.CREventSource afterwards.
 * CropDiseaseSeverity_FastUpdate holds the same columns as plain fields and writes them with
 * INSERT OR REPLACE on a command kept in a command wrapper, for batch use.
 * CropDiseaseSeverity_EventArgs carries the two IDs of a change.
 */
using System;
using System.Linq;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;
using System.Data.SQLite;

using NLog;
using System.Data;

namespace CropRecordsClientDB
{
    /// <summary>
    /// CropDiseaseSeverity
    /// </summary>

    #region Class CropDiseaseSeverity

    public class CropDiseaseSeverity : BaseRow, ICropDiseaseSeverity
    {


        #region Methods - public

        /// <summary>
        /// Gives the base class CropDiseaseSeverityID as the row key; it is Empty until a load or
        /// first save.
        /// </summary>
        public override Guid RowID()
        {
            return CropDiseaseSeverityID;
        }

        #endregion

        #region Properties - public
        
        public bool Obsolete { get; set; }

        public Guid CropDiseaseSeverityID { get; set; } = Guid.Empty;

        public Guid CropDiseaseID { get; set; } = Guid.Empty;

        public string Severity { get; set; } = "";

        /// <summary>
        /// Defaults to the current UTC tick count, so objects created later usually start with
        /// larger values than ones created earlier; MoveUp and MoveDown in
        /// CropDiseaseSeverity_Manager change it by swapping values between two rows.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;


        #endregion


        #region Constructors - public

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dbinfo">Database to initialize the crop disease severity object</param>
        public CropDiseaseSeverity(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="dbinfo">Database to initialize the crop disease severity object</param>
        /// <param name="CropDiseaseSeverityID">Crop disease severity ID</param>
        public CropDiseaseSeverity(DBInfo dbinfo, Guid CropDiseaseSeverityID)
        {
            init();
            this.DBInfo = dbinfo;
            // When no row matches, Load clears the object, leaving the ID Empty and SortOrder
            // reset to the current ticks.
            Load(CropDiseaseSeverityID);
        }


        #endregion

        #region Methods - Private
  
        /// <summary>
        /// Initialize this object
        /// </summary>
        void init()
        {
            // These names go to the base class and must match the table in the SQL below.
            TableName = "cropdiseaseseverities";
            ObjectName = "cropdiseaseseverity";
        }

        #endregion

        #region Methods - Interface ICropDiseaseSeverity

        /// <summary>
        /// Save
        /// </summary>
        public bool Save()
        {
            // Records a new revision before writing and passes the success flag back to the
            // caller.
            var result = SaveObject(true);
            return result;
        }

        /// <summary>
        /// Save
        /// </summary>
        public bool Save(Revision rev)
        {
            // Writes without calling NewRevision; the sync factory uses this form when applying a
            // received revision.
            var result = SaveObject(false);
            return result;
        }


        /// <summary>
        /// Save current object to database
        /// </summary>
        /// <returns> true-save succeeded, false-failed</returns>
        public bool SaveObject(bool AddRevision)
        {
            var result = false;
            try
            {

                // Giving the object an ID before the lookup means an unsaved object is inserted
                // under a fresh, non-empty key.
                if (CropDiseaseSeverityID == Guid.Empty)
                {
                    CropDiseaseSeverityID = Guid.NewGuid();

                }
                bool exists = false;
                // Presence only: a soft-deleted row still exists and is updated in place.
                var sqlStr = ("SELECT cropdiseaseseverityid FROM cropdiseaseseverities WHERE cropdiseaseseverityid=@cropdiseaseseverityid");

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropdiseaseseverityid", this.CropDiseaseSeverityID);

                        using (DataTable tbl = new DataTable())
                        {
                            using (var ad = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                ad.Fill(tbl);
                                if (tbl != null && tbl.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                // Example: a severity built from a sync revision whose ID isn't yet in the table
                // finds no row and goes to InsertNew; saving it again afterwards takes the UPDATE
                // path.
                if (exists)
                {//Update
                    result = UpdateSaved(AddRevision);

                }
                else
                {//Add
                    result = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Reload current object from DB
        /// We need this to fix ID's when they change remotely
        /// </summary>
        public void Reload()
        {
            // The bool from Load is dropped; callers see the outcome only through the object's
            // fields, which are cleared when the row isn't found.
            Load(CropDiseaseSeverityID);
        }

        /// <summary>
        /// Load object from database
        /// </summary>
        /// <returns>true - load succeeded, false - fail</returns>
        public bool Load(Guid CropDiseaseSeverityIDToLoad)
        {
            var returnResult = false;
            try
            {
                // An Empty ID never queries, so the object is cleared below.
                if (CropDiseaseSeverityIDToLoad != Guid.Empty)
                {

                    var sqlStr = "SELECT * FROM cropdiseaseseverities WHERE cropdiseaseseverityid=@cropdiseaseseverityid";

                    using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new SQLiteCommand(sqlStr, cn))
                        {
                            cmd.Parameters.AddWithValue("@cropdiseaseseverityid", CropDiseaseSeverityIDToLoad);

                            using (DataTable tbl = new DataTable())
                            {
                                using (var ad = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    ad.Fill(tbl);
                                    if (tbl != null && tbl.Rows.Count > 0)
                                    {
                                        DataRow row = tbl.Rows[0];
                                        CropDiseaseSeverityID = CropDiseaseSeverityIDToLoad;
                                        // The Guid is parsed back from the column's text; an
                                        // unparseable value throws and ends in the catch with
                                        // false.
                                        CropDiseaseID = new Guid(row["cropdiseaseid"].ToString());
                                        Severity = row["severity"].ToString();
                                        // The sortorder column is read with a 64-bit cast,
                                        // matching the long property; a NULL here throws and is
                                        // caught below.
                                        SortOrder = (Int64)row["sortorder"];
                                        Int64 deleted = (Int64)row["deleted"];
                                        // Any nonzero stored value maps to true, e.g. 1 or 2 both
                                        // give Deleted = true.
                                        Deleted = (deleted == 0) ? false : true;
                                        Int64 obsolete = (Int64)row["obsolete"];
                                        Obsolete = (obsolete == 0) ? false : true;


                                        returnResult = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // Clear empties the ID, severity text and parent ID and resets SortOrder and
                // Obsolete, but does not change ExistsInDatabase or Deleted.
                if (!returnResult)
                {
                    //clear this object
                    Clear();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }


        /// <summary>
        /// Save current unsaved object to database
        /// </summary>
        /// <returns>true-save succeeded, false-failed</returns>
        bool UpdateSaved(bool AddRevision)
        {
            var returnResult = false;
            try
            {
                if (AddRevision)
                {
                    // The revision is recorded before the UPDATE, so it exists even if the write
                    // then fails.
                    NewRevision();
                }
                //Save new one
                var sqlStr = "UPDATE cropdiseaseseverities SET severity=@severity,cropdiseaseid=@cropdiseaseid,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete  WHERE cropdiseaseseverityid=@cropdiseaseseverityid;";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropdiseaseid", this.CropDiseaseID);
                        cmd.Parameters.AddWithValue("@severity", this.Severity);
                        cmd.Parameters.AddWithValue("@cropdiseaseseverityid", this.CropDiseaseSeverityID);
                        // SortOrder is written on every update, which is how a swap made by MoveUp
                        // or MoveDown reaches the table.
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        // Booleans are stored as 1 or 0 to match how Load converts them back.
                        Int64 obsolete = this.Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        Int64 deleted = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                returnResult = true;


                // The event fires only after the write and only when a source is set; an exception
                // from a handler is caught below and makes the method return false although the
                // row was updated.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropDiseaseSeverity_Changed(this.CropDiseaseID,this.CropDiseaseSeverityID, CREventTypeVerb.Update);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }

        /// <summary>
        /// Save current new object to database
        /// </summary>
        /// <returns>true-save succeeded, false-failed</returns>
        bool InsertNew(bool AddRevision)
        {
            var returnResult = false;
            try
            {
                if (AddRevision)
                {
                    // Same order as UpdateSaved: revision first, then the INSERT.
                    NewRevision();
                }

                //Save new one
                var sqlStr = "INSERT INTO cropdiseaseseverities (cropdiseaseseverityid,severity,cropdiseaseid,deleted,obsolete,sortorder) VALUES (@cropdiseaseseverityid,@severity,@cropdiseaseid,@deleted,@obsolete,@sortorder);";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropdiseaseseverityid", this.CropDiseaseSeverityID);
                        Int64 deleted = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.Parameters.AddWithValue("@severity", this.Severity);
                        cmd.Parameters.AddWithValue("@cropdiseaseid", this.CropDiseaseID);
                        Int64 obsolete = this.Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // On success the method returns true from inside the try; returnResult is only
                // reached on the failure path.
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropDiseaseSeverity_Changed(this.CropDiseaseID, this.CropDiseaseSeverityID, CREventTypeVerb.Create);
                }
                return true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }

        /// <summary>
        /// Clear
        /// </summary>
        void Clear()
        {
            CropDiseaseSeverityID = Guid.Empty;
            Severity = "";
            CropDiseaseID = Guid.Empty;
            // SortOrder goes back to the current tick count, the same default a fresh object gets.
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }


        /// <summary>
        /// Delete current object from database.
        /// </summary>
        /// <returns>true-delete succeeded,false-fail</returns>
        public bool Delete()
        {
            // The parameterless form always records a deleted revision first.
            return Delete(true);
        }

        /// <summary>
        /// Delete current object from database.
        /// </summary>
        /// <returns>true-delete succeeded,false-fail</returns>
        public bool Delete(bool AddRevision)
        {
            var returnResult = false;

            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // Copies of the IDs are kept because Clear empties the fields before the Destroy
                // event is raised with them.
                Guid CropDiseaseID = this.CropDiseaseID;
                Guid CropDiseaseSeverityID = this.CropDiseaseSeverityID;
                //Save new one
                var sqlStr = "Update cropdiseaseseverities set deleted=1 WHERE cropdiseaseseverityid=@cropdiseaseseverityid";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        // Soft delete: only the deleted column changes and the row stays in the
                        // table; zero matching rows raises no error.
                        cmd.Parameters.AddWithValue("@cropdiseaseseverityid", this.CropDiseaseSeverityID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Afterwards the object has an Empty ID and Deleted set, so a later Save would
                // mint a new ID and insert a new row.
                Clear();
                Deleted = true;
                returnResult = true;
                 if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropDiseaseSeverity_Changed(CropDiseaseID ,CropDiseaseSeverityID , CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }
        #endregion

    }

    #endregion

    #region Class CropDiseaseSeverity_FastUpdate

    /// <summary>
    /// Write-only copy of a severity row for batch sync: it has no load path and raises no event,
    /// and it writes with INSERT OR REPLACE, so an existing row with the same primary key is
    /// replaced instead of causing a key conflict.
    /// </summary>
    public class CropDiseaseSeverity_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        #region Properties - public

        /// <summary>
        /// Exposes the severity ID as the generic row key the batch code works with.
        /// </summary>
        public Guid UniqueRowID { get { return CropDiseaseSeverityID; } }

        public Guid CropDiseaseSeverityID = Guid.Empty;
        public Guid CropDiseaseID = Guid.Empty;

        public string Severity = "";
        public long SortOrder = DateTime.UtcNow.Ticks;
        public bool Obsolete = false;
        public bool Deleted = false;
        
        /// <summary>
        /// Defaults to the table the insert targets; CompareTo sorts on this value.
        /// </summary>
        string _TableName = "cropdiseaseseverities";
        public string TableName {
            get { return _TableName; }
            set { _TableName = value; } }

        /// <summary>
        /// With ReuseCommand false, the wrapper's Cmd1 is replaced by a new command carrying the
        /// SQL and six parameters; with ReuseCommand true, Cmd1 is used as it is, so an earlier
        /// call on the same wrapper must have built it with this SQL. Either way the parameter
        /// values are then set and the statement executed.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws if the wrapper is not a CommandWrapperSQLite.
            var dbwrapper = (CommandWrapperSQLite)commandWrapper;
            var cmd = dbwrapper.Cmd1;
            if (!ReuseCommand)
            {

                if (dbwrapper.Cmd1 == null)
                {
                    dbwrapper.Cmd1 = dbwrapper.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one is created on the same
                    // connection, so the wrapper keeps one command at a time.
                    dbwrapper.Cmd1.Dispose();
                    dbwrapper.Cmd1 = dbwrapper.Connection.CreateCommand();
                }



                cmd = dbwrapper.Cmd1;
                cmd.Parameters.Clear();

                var sqlStr = "INSERT OR REPLACE INTO cropdiseaseseverities (cropdiseaseseverityid,severity,cropdiseaseid,deleted,obsolete,sortorder) VALUES (@cropdiseaseseverityid,@severity,@cropdiseaseid,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = sqlStr;


                var cropdiseaseseveritie_id_param = cmd.CreateParameter();
                var severity_param = cmd.CreateParameter();
                var cropdiseaseid_param = cmd.CreateParameter();
                var deleted_param = cmd.CreateParameter();
                var obsolete_param = cmd.CreateParameter();
                var sortorder_param = cmd.CreateParameter();


                cropdiseaseseveritie_id_param.ParameterName = "@cropdiseaseseverityid";
                severity_param.ParameterName = "@severity";
                cropdiseaseid_param.ParameterName = "@cropdiseaseid";
                deleted_param.ParameterName = "@deleted";
                obsolete_param.ParameterName = "@obsolete";
                sortorder_param.ParameterName = "@sortorder";

                // The order of these Add calls fixes the indices 0 to 5 used below; a new column
                // must take the same position in both places.
                cmd.Parameters.Add(cropdiseaseseveritie_id_param);
                cmd.Parameters.Add(severity_param);
                cmd.Parameters.Add(cropdiseaseid_param);
                cmd.Parameters.Add(deleted_param);
                cmd.Parameters.Add(obsolete_param);
                cmd.Parameters.Add(sortorder_param);



            }

            // Values are set by index, not by name, so they depend on the order built above or by
            // an earlier call.
            cmd.Parameters[0].Value = this.CropDiseaseSeverityID;
            cmd.Parameters[1].Value = this.Severity;
            cmd.Parameters[2].Value = this.CropDiseaseID;
            // Flags are stored as 1 or 0, as in CropDiseaseSeverity.
            Int64 deletedlng = this.Deleted ? 1 : 0;
            cmd.Parameters[3].Value = deletedlng;
            Int64 obsoletelng = this.Obsolete ? 1 : 0;
            cmd.Parameters[4].Value = obsoletelng;
            cmd.Parameters[5].Value = SortOrder;

            cmd.ExecuteNonQuery();
        }
        #endregion

        #region Methods - IComparable

        /// <summary>
        /// Orders rows only by table name using the logical string comparer, so sorting a mixed
        /// list places rows of the same table next to each other; rows of one table compare as
        /// equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            //use the general object comparer
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

        #endregion

    }

    #endregion

    #region Event definition
    /// <summary>
    /// Event
    /// </summary>
    public class CropDiseaseSeverity_EventArgs : CR_EventArgs
    {
        /// <summary>
        /// CropDiseaseID to be changed or added
        /// </summary>
        public Guid CropDiseaseID = Guid.Empty;

        /// <summary>
        /// CropDiseaseSeverityID to be changed or added
        /// </summary>
        public Guid CropDiseaseSeverityID = Guid.Empty;
    }
    #endregion


}
