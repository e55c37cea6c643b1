/*
 * Maps one row of the cropdiseases SQLite table to an object holding a crop disease's ID, owning
 * crop ID, name, and deleted and obsolete flags. A constructor given an ID calls Load, which fills
 * the fields from the row or clears them when none is found. SaveObject gives the object a new
 * Guid if it has none, checks whether a row with that ID exists, and routes to UpdateSaved or
 * InsertNew; Delete only sets the row's deleted column to 1. Each write opens its own connection,
 * can add a revision first, and afterwards reports the change through DBInfo.CREventSource when
 * one is set. Failures are logged with NLog and reported as false rather than thrown.
 */
using System;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Linq;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;
using Microsoft.Extensions.Logging;

using System.Data.SQLite;
using System.Data;

namespace CropRecordsClientDB
{
    #region Class CropDisease

    public class CropDisease : BaseRow, ICropDisease
    {


        #region Methods - public

        /// <summary>
        /// Returns CropDiseaseID as the row key the base class works with; it is Guid.Empty until
        /// the object is loaded or first saved.
        /// </summary>
        public override Guid RowID()
        {
            return CropDiseaseID;
        }

        #endregion

        #region Properties - public
        
        /// <summary>
        /// Stored in the obsolete column as 0 or 1; Load treats any nonzero value as true.
        /// </summary>
        public bool Obsolete { get; set; }

        /// <summary>
        /// Empty means no row yet: SaveObject replaces it with a fresh Guid, and Clear and Delete
        /// set it back to Empty.
        /// </summary>
        public Guid CropDiseaseID { get; set; } = Guid.Empty;

        public Guid CropID { get; set; } = Guid.Empty;

        public string DiseaseName { get; set; } = "";

        #endregion


        #region Constructors - public

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dbinfo">Database to initialize the crop disease object</param>
        public CropDisease(DBInfo dbinfo)
        {
            // init sets TableName and ObjectName; DBInfo is assigned next, and the second
            // constructor needs it set before Load opens a connection.
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="dbinfo">Database to initialize the crop disease object</param>
        /// <param name="CropDiseaseID">Crop disease ID</param>
        public CropDisease(DBInfo dbinfo, Guid CropDiseaseID)
        {
            init();
            this.DBInfo = dbinfo;
            // If no row has this ID, or the ID is Empty, Load clears the object, so CropDiseaseID
            // ends up Empty rather than the value passed in.
            Load(CropDiseaseID);
        }


        #endregion

        #region Methods - Private
  
        /// <summary>
        /// Initialize this object
        /// </summary>
        void init()
        {
            // Names the base class reads for this row type; they must match the cropdiseases table
            // used in the SQL below.
            TableName = "cropdiseases";
            ObjectName = "cropdisease";
        }

        #endregion

        #region Methods - Interface ICropDisease

        /// <summary>
        /// Save
        /// </summary>
        public void Save()
        {
            // Passes true so a new revision is recorded before the write; the bool from SaveObject
            // is not passed on to the caller.
            SaveObject(true);
        }

        /// <summary>
        /// Save
        /// </summary>
        public void Save(Revision rev)
        {
            // Passes false, so neither UpdateSaved nor InsertNew calls NewRevision for this save.
            SaveObject(false);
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

                // The ID is assigned before the existence check, so the row is always written
                // under a non-empty key. After Delete has cleared the ID, a later save mints a new
                // Guid and therefore inserts a new row.
                if (CropDiseaseID == Guid.Empty)
                {
                    CropDiseaseID = Guid.NewGuid();

                }
                bool exists = false;
                // Only tests for presence; a row with deleted=1 still counts as existing and is
                // updated, not inserted again.
                var sqlStr = ("Select cropdiseaseid From cropdiseases WHERE cropdiseaseid=@cropdiseaseid");

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropdiseaseid", this.CropDiseaseID);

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
                // Example: an object loaded from the database keeps its ID, finds its row here and
                // goes to UpdateSaved; a newly constructed one with a fresh Guid finds none and
                // goes to InsertNew.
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
                // Exceptions from the lookup end here with the result still false; those inside
                // UpdateSaved or InsertNew are caught there.
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return result;
        }


        /// <summary>
        /// Reload current object from DB
        /// We need this to fix ID's when they change remotely
        /// </summary>
        public bool Reload()
        {
            // Re-reads using the current ID; if that ID is Empty or the row is gone, the object is
            // cleared and false is returned.
            return Load(CropDiseaseID);
        }

        /// <summary>
        /// Load object from database
        /// </summary>
        /// <returns>true - load succeeded, false - fail</returns>
        public bool Load(Guid CropDiseaseIDToLoad)
        {
            var returnResult = false;
            try
            {
                // An Empty ID skips the query, leaving returnResult false so the object is cleared
                // below.
                if (CropDiseaseIDToLoad != Guid.Empty)
                {

                    var sqlStr = "SELECT * FROM cropdiseases WHERE cropdiseaseid=@cropdiseaseid";

                    using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new SQLiteCommand(sqlStr, cn))
                        {
                            cmd.Parameters.AddWithValue("@cropdiseaseid", CropDiseaseIDToLoad);

                            using (DataTable tbl = new DataTable())
                            {
                                using (var ad = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    ad.Fill(tbl);
                                    if (tbl != null && tbl.Rows.Count > 0)
                                    {
                                        DataRow row = tbl.Rows[0];
                                        // Only the first row is read; cropdiseaseid is the lookup
                                        // key, so at most one is expected.
                                        CropDiseaseID = CropDiseaseIDToLoad;
                                        // The column value is turned into text and parsed back to
                                        // a Guid; a value that doesn't parse throws and lands in
                                        // the catch, returning false.
                                        CropID = new Guid(row["cropid"].ToString());
                                        DiseaseName = row["diseasename"].ToString();
                                        // The unboxing cast needs the column to come back as a
                                        // 64-bit integer; a NULL or another type throws and is
                                        // caught below.
                                        Int64 deleted = (Int64)row["deleted"];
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
                // Clear resets the ID, name, crop ID and ExistsInDatabase; Deleted and Obsolete
                // keep whatever they held.
                if (!returnResult)
                {
                    //clear this object
                    Clear();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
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
                    // The revision is made before the UPDATE runs, so it is recorded even if the
                    // write then fails.
                    NewRevision();
                }
                //Save new one
                DateTime dt = System.DateTime.Now.ToUniversalTime();
                // Rewrites every stored column except the key, so the row ends up matching this
                // object's fields.
                var sqlStr = "UPDATE cropdiseases SET diseasename=@diseasename,cropid=@cropid,obsolete=@obsolete,deleted=@deleted  WHERE cropdiseaseid=@cropdiseaseid;";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        cmd.Parameters.AddWithValue("@diseasename", this.DiseaseName);
                        cmd.Parameters.AddWithValue("@cropid", this.CropID);
                        cmd.Parameters.AddWithValue("@cropdiseaseid", this.CropDiseaseID);
                        // SQLite has no boolean type; flags go in as 1 or 0 to match how Load
                        // reads them back.
                        Int64 deleted = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        Int64 obsolete = this.Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                returnResult = true;


                // The event fires only after the write and only when a source is set; an exception
                // from a handler is caught below and turns the result to false although the row
                // was already written.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropDisease_Changed(this.CropID,this.CropDiseaseID, CREventTypeVerb.Update);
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
                    // Same ordering as UpdateSaved: the revision is created before the INSERT.
                    NewRevision();
                }

                //Save new one
                var sqlStr = "INSERT INTO cropdiseases (cropdiseaseid,diseasename,cropid,obsolete,deleted) VALUES (@cropdiseaseid,@diseasename,@cropid,@obsolete,@deleted);";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        cmd.Parameters.AddWithValue("@cropdiseaseid", this.CropDiseaseID);
                        Int64 deleted = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        Int64 obsolete = this.Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        cmd.Parameters.AddWithValue("@diseasename", this.DiseaseName);
                        cmd.Parameters.AddWithValue("@cropid", this.CropID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                returnResult = true;

                if (DBInfo.CREventSource != null)
                {
                    // Reports a Create event carrying both the parent crop ID and the new disease
                    // ID.
                    DBInfo.CREventSource.CropDisease_Changed(this.CropID, this.CropDiseaseID, CREventTypeVerb.Create);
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
        /// Clear
        /// </summary>
        void Clear()
        {
            // Returns the object to its unsaved state so that a later SaveObject treats it as new;
            // Deleted and Obsolete are not touched.
            CropDiseaseID = Guid.Empty;
            DiseaseName = "";
            CropID = Guid.Empty;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// Delete current object from database.
        /// </summary>
        /// <returns>true-delete succeeded,false-fail</returns>
        public bool Delete()
        {
            // The parameterless form always records a deleted revision before marking the row.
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
                    // Uses NewDeletedRevision instead of NewRevision, so the recorded revision
                    // marks a removal.
                    NewDeletedRevision();
                }
                // The IDs are copied into locals because Clear below empties the fields, and the
                // Destroy event still needs the original values.
                Guid CropID = this.CropID;
                Guid CropDiseaseID = this.CropDiseaseID;
                //Save new one
                var sqlStr = "Update cropdiseases set deleted=1 WHERE cropdiseaseid=@cropdiseaseid";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sqlStr, cn))
                    {
                        // The UPDATE uses the field, still intact at this point; if no row
                        // matches, nothing changes, no error is raised and the method still
                        // returns true.
                        cmd.Parameters.AddWithValue("@cropdiseaseid", this.CropDiseaseID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // After this the object holds an Empty ID with Deleted set to true, while its row
                // remains in the table with deleted=1.
                Clear();
                Deleted = true;
                returnResult = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropDisease_Changed(CropID, CropDiseaseID , CREventTypeVerb.Destroy);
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

}
