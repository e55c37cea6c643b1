/*
 * Maps one row of the cropplantingvarieties table to an object that links a crop planting to a
 * crop variety, either by id or by a free-text variety name, along with a seeding rate and its
 * unit. The constructors set the table names through init; when given an id, they also call Load,
 * which fills the fields through LoadFromDataRow or resets them with Clear. Save probes for the id
 * to choose between UpdateSaved and InsertNew, and Delete only flags the row. Each write raises a
 * change event on DBInfo.CREventSource when one is set. Every database step takes the lock on
 * typeof(DatabaseLocker) and opens its own SQLite connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropPlantingVariety : BaseRow, ICropPlantingVariety, ICropPlantingVarietyProperties
    {
        /// <summary>
        /// Primary key, and the value RowID returns. It stays Guid.Empty until Load sets it or the
        /// first save, where SaveObject generates a new Guid.
        /// </summary>
        public Guid CropPlantingVarietyID { get; set; } = Guid.Empty;

        // may be Guid.Empty should never be teh case if properly saved to the db.
        public Guid CropPlantingID { get; set; } = Guid.Empty;
       
       
        // may be Guid.Empty
        public Guid CropVarietyID { get; set; } = Guid.Empty;

        public string CropVarietyDescription { get; set; } = "";

        /// <summary>
        /// Reset to 0 by Clear and read back from the rate column with a direct double unbox.
        /// </summary>
        public double Rate { get; set; } 

        public string RateUnit { get; set; } = "";

        /// <summary>
        /// Free-text variety name, used by CropAndVarietyPlantedString only when CropVarietyID is
        /// Guid.Empty.
        /// </summary>
        public string CropVarietyName { get; set; } = "";

        public override Guid RowID()
        {
            return CropPlantingVarietyID;
        }

        /// <summary>
        /// Each read builds a new CropPlanting from DBInfo and CropPlantingID, with no caching, so
        /// changes made to a returned object are not seen through this property. Assigning null is
        /// ignored and leaves CropPlantingID unchanged; otherwise only the id is copied.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropPlanting CropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }

        /// <summary>
        /// Interface-typed twin of CropPlanting: a fresh CropPlanting on every read, and a setter
        /// that copies only the id and skips null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICropPlanting ICropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }


       

        /// <summary>
        /// Each read builds a new CropVariety from DBInfo and CropVarietyID, even when that id is
        /// Guid.Empty. Assigning null is ignored; otherwise only the id is copied.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropVariety CropVariety
        {
            get
            {
                return new CropVariety(DBInfo, CropVarietyID);
            }
            set
            {
                if (value != null)
                {
                    CropVarietyID = value.CropVarietyID;
                }
            }
        }

        /// <summary>
        /// Interface-typed twin of CropVariety: a new CropVariety on every read, and an id-only
        /// setter that skips null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICropVariety ICropVariety
        {
            get
            {
                return new CropVariety(DBInfo, CropVarietyID);
            }
            set
            {
                if (value != null)
                {
                    CropVarietyID = value.CropVarietyID;
                }
            }
        }
        

        /// <summary>
        /// Display text for what was planted. With no variety id it is CropVarietyName as stored.
        /// Otherwise the variety and its crop are looked up: an empty description gives the crop
        /// name alone, and a non-empty one is appended in parentheses, so crop name Corn and
        /// description Early give Corn(Early).
        /// </summary>
        public string CropAndVarietyPlantedString
        {
            get
            {
                string retVal = "";

                if (CropVarietyID == Guid.Empty)
                {
                    retVal = CropVarietyName;
                }
                else
                {
                    // Read once into a local so that the getter, which builds a new CropVariety on
                    // every call, runs only once here.
                    CropVariety cv = this.CropVariety;
               
                    if (string.Compare(cv.Description, "") == 0)
                    {
                        retVal = retVal + cv.Crop.CropName;
                    }
                    else
                    {
                        retVal = retVal + cv.Crop.CropName + "(" + cv.Description + ")";
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Creates an empty, unsaved row bound to the given database; init runs first so the table
        /// and object names are in place.
        /// </summary>
        public CropPlantingVariety(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row with the given id. If the row is missing or the id is Guid.Empty, the
        /// object keeps that id with every other field cleared and ExistsInDatabase false. A later
        /// Save then inserts under that id, or under a new Guid when the id was empty.
        /// </summary>
        public CropPlantingVariety(DBInfo dbinfo, Guid CropPlantingVarietyID)
        {
            this.init();
            this.DBInfo = dbinfo;
            this.Load(CropPlantingVarietyID);
        }

        private void init()
        {
            this.TableName = "cropplantingvarieties";
            this.ObjectName = "cropplantingvariety";

        }

        /// <summary>
        /// Returns true only when a row with this id was found. The id is assigned before the query
        /// so that it is set even when nothing loads.
        /// </summary>
        public bool Load(Guid CropPlantingVarietyIDToLoad)
        {
            CropPlantingVarietyID = CropPlantingVarietyIDToLoad;

            bool retVal = false;
            if (CropPlantingVarietyIDToLoad != Guid.Empty)
            {
                // The same lock guards every database block in this file, so these reads and
                // writes run one at a time.
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM cropplantingvarieties WHERE cropplantingvarietyid=@cropplantingvarietyid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {

                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {

                            cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyIDToLoad);

                            using (SRSQLiteDataAdapter da = new(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();

                                da.Fill(dt);
                                // Only the first matching row is used.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr1 = dt.Rows[0];
                                    LoadFromDataRow(dr1);
                                    retVal = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // Clear also wipes the id, so it is restored afterwards to keep the requested id on
            // the object.
            if (retVal == false)
            {
                Clear();
                CropPlantingVarietyID = CropPlantingVarietyIDToLoad;
            }

            return retVal;
        }

        /// <summary>
        /// Copies one result row into the fields. The casts unbox directly, so the Guid, double and
        /// long columns must hold non-null values of exactly those types, or an
        /// InvalidCastException is thrown. Any nonzero deleted value means deleted: 1 gives true
        /// and 0 gives false.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            CropPlantingID = (Guid)dr1["cropplantingid"];
            CropPlantingVarietyID = (Guid)dr1["cropplantingvarietyid"];
            CropVarietyID = (Guid)dr1["cropvarietyid"];
            CropVarietyDescription = dr1["cropvarietydescription"].ToString()!;
            Rate = (double)dr1["rate"];
            RateUnit = dr1["rateunit"].ToString()!;
            CropVarietyName = dr1["cropvarietyname"].ToString()!;

            long longdeleted = (long)dr1["deleted"];
            Deleted = (longdeleted != 0);
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Resets every field to its empty default, including the id and ExistsInDatabase; Load and
        /// Delete both depend on this.
        /// </summary>
        private void Clear()
        {
            CropPlantingVarietyID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            CropVarietyID = Guid.Empty;
            CropVarietyDescription = "";
            Rate = 0;
            RateUnit = "";
            CropVarietyName = "";
            Deleted = false;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// Writes the row without calling NewRevision, because it passes false; the revision
        /// argument is not read here.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row after creating a new revision, which UpdateSaved or InsertNew does
        /// through NewRevision.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Upserts in two steps. An id is generated if the object has none, then a lookup by id
        /// under the lock picks UpdateSaved or InsertNew. The lock is released after the lookup and
        /// taken again by the chosen write.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (CropPlantingVarietyID == Guid.Empty)
            {
                CropPlantingVarietyID = Guid.NewGuid();
            }

            bool ExistsInTable = false;
            lock (typeof(DatabaseLocker))
            {
                string query = "Select cropplantingvarietyid From cropplantingvarieties WHERE cropplantingvarietyid=@cropplantingvarietyid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {


                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        using (SRSQLiteDataAdapter da = new(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();

                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ExistsInTable = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (ExistsInTable == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        private void UpdateSaved(bool AddRevision)
        {
            // The revision is created before the row is written, outside the database lock.
            if (AddRevision) { NewRevision(); }
            
            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE cropplantingvarieties SET " +
                    "cropplantingid=@cropplantingid," +
                    "cropvarietyid=@cropvarietyid," +
                    "cropvarietydescription=@cropvarietydescription," +
                    "cropvarietyname=@cropvarietyname," +
                    "rate=@rate," +
                    "rateunit=@rateunit," +
                    "deleted=@deleted " +
                    " WHERE cropplantingvarietyid=@cropplantingvarietyid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {

                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        cmd.Parameters.AddWithValue("@cropvarietydescription", CropVarietyDescription);
                        cmd.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);
                        cmd.Parameters.AddWithValue("@rate", Rate);
                        cmd.Parameters.AddWithValue("@rateunit", RateUnit);
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        // Deleted is stored as the integer 0 or 1, matching how LoadFromDataRow
                        // reads it back.
                        long intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                
            }

            // Raised after the lock is released, with the Update verb; nothing is raised when
            // CREventSource is null.
            if (DBInfo!.CREventSource != null)
            {
                DBInfo.CREventSource.CropPlanting_Variety_Changed(this.CropPlantingID, this.CropPlantingVarietyID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Follows the same path as UpdateSaved but with an INSERT, and raises the change event
        /// with the Create verb. The parameters are bound by name, so their order need not match
        /// the column list.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if(AddRevision) { NewRevision(); }
            
            lock (typeof(DatabaseLocker))
            {
                string query = "INSERT INTO cropplantingvarieties (cropplantingvarietyid,deleted,cropplantingid,cropvarietyid,cropvarietydescription,cropvarietyname,rate,rateunit) " +
                    "VALUES (@cropplantingvarietyid,@deleted,@cropplantingid,@cropvarietyid,@cropvarietydescription,@cropvarietyname,@rate,@rateunit);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {

                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        cmd.Parameters.AddWithValue("@cropvarietydescription", CropVarietyDescription);
                        cmd.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);
                        cmd.Parameters.AddWithValue("@rate", Rate);
                        cmd.Parameters.AddWithValue("@rateunit", RateUnit);
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        long intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                
            }
            if (DBInfo!.CREventSource != null)
            {
                DBInfo.CREventSource.CropPlanting_Variety_Changed(this.CropPlantingID, this.CropPlantingVarietyID, CREventTypeVerb.Create);
            }
        }

        public void Delete()
        {
            Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            // Delete() passes true, so a deleted revision is recorded before the row is touched.
            if(AddRevision) { NewDeletedRevision(); }
           
           // The ids are copied first because Clear below sets them to Guid.Empty, and the Destroy
           // event must still name the original planting and row.
           Guid cpid = this.CropPlantingID;
           Guid cpvid = this.CropPlantingVarietyID;
            lock (typeof(DatabaseLocker))
            {
                // Soft delete: the row stays in the table with deleted set to 1.
                String query = "Update cropplantingvarieties set deleted = 1 WHERE cropplantingvarietyid=@cropplantingvarietyid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {

                        conn.Open();
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        cmd.ExecuteNonQuery();
                        // After Clear, CropPlantingVarietyID is Guid.Empty, so a later Save on
                        // this object inserts a new row under a fresh Guid instead of updating the
                        // flagged one.
                        Clear();
                        
                    }
                    conn.Close();
                }

            }

            if (DBInfo!.CREventSource != null)
            {
                DBInfo.CREventSource.CropPlanting_Variety_Changed(cpid, cpvid, CREventTypeVerb.Destroy);
            }
            // Set last because Clear reset Deleted to false.
            this.Deleted = true;
        }

        // ICropPlantingVarietyProperties implementations
        public List<ICropPlantingYield> ICropPlantingYields()
        {
            // Delegates the lookup to CropPlantingVarietyManager and returns a new list typed to
            // the interface.
            return CropPlantingVarietyManager.CropPlantingYields(this).Cast<ICropPlantingYield>().ToList();
        }
    }
}
