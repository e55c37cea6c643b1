/*
 * Maps one row of the SQLite fertilityplans table onto an object, loading it by id and writing it
 * back with parameterized SQL. Load fills the properties from the row or, when none is found,
 * resets them while keeping the requested id. Save checks whether the id already exists and routes
 * to an UPDATE or an INSERT, and Delete sets the row's deleted flag instead of removing the row.
 * Every database step opens its own connection inside a lock on typeof(DatabaseLocker), and each
 * write raises FertilityPlan_Changed on DBInfo.CREventSource when one is set. The remaining
 * members hand blend and crop planting work to FertilityPlan_Manager or to the FertilityPlanBlends
 * and FertilityPlanCropPlantings calls.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public class FertilityPlan : BaseRow, IFertilityPlan, IFertilityPlanProperties
    {
        public Guid FertilityPlanID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each get constructs a new Farm_Desktop from DBInfo and FarmID rather than caching one;
        /// assigning null is ignored, so FarmID keeps its previous value.
        /// </summary>
        public Farm_Desktop Farm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }
        public Guid FarmID { get; set; } = Guid.Empty;
        
        public int CropYear { get; set; }
        public string Description { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC time at construction; the save methods store it as Ticks and
        /// Load rebuilds it as a UTC DateTime from those ticks.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;
        public string FertilityPlanTitle { get; set; } = "";
        public Guid PriceListID { get; set; } = Guid.Empty;

        /// <summary>
        /// FertilityPlanID is also the key that every query in this class filters on.
        /// </summary>
        public override Guid RowID()
        {
            return FertilityPlanID;
        }
        /// <summary>
        /// FertilityPlanID stays empty here, so the first Save generates a new id.
        /// </summary>
        public FertilityPlan(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// DBInfo must be assigned before Load, because Load opens its connection from
        /// DBInfo.ConnectionString.
        /// </summary>
        public FertilityPlan(DBInfo dbinfo, Guid FertilityPlanID)
        {
            init();
            DBInfo = dbinfo;
            Load(FertilityPlanID);
        }
        private void init()
        {
            TableName = "fertilityplans";
            ObjectName = "fertilityplan";
        }
        /// <summary>
        /// After a Delete, which clears the id, this loads with Guid.Empty and only resets the
        /// fields.
        /// </summary>
        public bool Reload()
        {
            return Load(FertilityPlanID);
        }
        /// <summary>
        /// Returns true only when a row with the given id exists; an empty id skips the query
        /// entirely and counts as not found.
        /// </summary>
        public bool Load(Guid FertilityPlanIDToLoad)
        {
            bool FoundRow = false;
            if (FertilityPlanIDToLoad != Guid.Empty)
            {
                String MyQ = @"SELECT * FROM fertilityplans WHERE fertilityplanid=@fertilityplanid";
                lock (typeof(DatabaseLocker))
                {
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand(MyQ, connection))
                        {
                            cmd.Parameters.AddWithValue("@fertilityplanid", FertilityPlanIDToLoad);
                            using (SRSQLiteDataAdapter ad = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                ad.Fill(dt);
                                // Only the first returned row is read.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    this.FertilityPlanID = FertilityPlanIDToLoad;
                                    FarmContactID = new Guid(row["farmcontactid"].ToString());
                                    FarmID = new Guid(row["farmid"].ToString());
                                    int cy = 0;
                                    // TryParse leaves cy at 0 when the stored crop year is not an
                                    // integer, for example an empty string.
                                    Int32.TryParse(row["cropyear"].ToString(), out cy);
                                    CropYear = cy;
                                    // datecreated holds DateTime ticks written by UpdateSaved or
                                    // InsertNew; the cast needs the column to come back as a
                                    // 64-bit integer.
                                    DateCreated = new DateTime((long)row["datecreated"], DateTimeKind.Utc);
                                    Description = row["description"].ToString();
                                    FertilityPlanTitle = row["fertilityplantitle"].ToString();
                                    PriceListID = new Guid(row["pricelistid"].ToString());
                                    // deleted is stored as 0 or 1; any nonzero value reads as
                                    // deleted.
                                    long deleted = (long)row["deleted"];
                                    Deleted = deleted != 0;
                                    ExistsInDatabase = true;
                                    FoundRow = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            // On a miss the fields are reset and then the requested id is restored, so a later
            // Save inserts a new row under that same id; for example Load(x) with no row x leaves
            // FertilityPlanID equal to x and returns false.
            if (!FoundRow)
            {
                ClearObject();
                this.FertilityPlanID = FertilityPlanIDToLoad;
            }
            return FoundRow;
        }
        /// <summary>
        /// Resets the plan fields to their defaults, including DateCreated to the current UTC time;
        /// ExistsInDatabase is not touched.
        /// </summary>
        private void ClearObject()
        {
            this.FertilityPlanID = Guid.Empty;
            FarmContactID = Guid.Empty;
            FarmID = Guid.Empty;
            CropYear = 0;
            Description = "";
            DateCreated = DateTime.UtcNow;
            Deleted = false;
            FertilityPlanTitle = "";
            PriceListID = Guid.Empty;
        }

        /// <summary>
        /// Writes with AddRevision false, so NewRevision is not called.
        /// </summary>
        public Boolean Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Writes with AddRevision true, so UpdateSaved or InsertNew calls NewRevision before the
        /// SQL runs.
        /// </summary>
        public Boolean Save()
        {
            return SaveObject(true);
        }
        private bool SaveObject(bool AddRevision)
        {
            // A plan without an id gets a fresh Guid here, before the existence query, so the
            // insert below uses that same id.
            if (FertilityPlanID == Guid.Empty)
            {
                FertilityPlanID = Guid.NewGuid();
            }
            bool AlreadyExists = false;
            lock (typeof(DatabaseLocker))
            {
                String MyQuery = "Select fertilityplanid From fertilityplans WHERE fertilityplanid = @fertilityplanid";

                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(MyQuery, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@fertilityplanid", FertilityPlanID); 
                        using (SRSQLiteDataAdapter ad = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            ad.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                //exists
                                AlreadyExists = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }
            // Whether the row is found, not ExistsInDatabase, decides between UPDATE and INSERT.
            if (AlreadyExists)
            {
                return UpdateSaved(AddRevision);
            }
            else
            {
                return InsertNew(AddRevision);
            }


        }
        /// <summary>
        /// Overwrites every column with the current property values, including deleted, so saving
        /// an object whose Deleted is false clears the row's deleted flag.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string MyQ = @"UPDATE fertilityplans SET farmcontactid=@farmcontactid,farmid=@farmid,cropyear=@cropyear,datecreated=@datecreated,description=@description,deleted=@deleted,fertilityplantitle=@fertilityplantitle,pricelistid=@pricelistid WHERE fertilityplanid=@fertilityplanid;";

                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(MyQ, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@fertilityplanid", FertilityPlanID);
                        cmd.Parameters.AddWithValue("@fertilityplantitle", FertilityPlanTitle);
                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                        long lDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                // The change event is raised while the lock is still held, with the Update verb.
                if (DBInfo.CREventSource != null)
                {

                    DBInfo.CREventSource.FertilityPlan_Changed(FertilityPlanID, FarmID, Deleted, CREventTypeVerb.Update);
                }
            }
            return true;


        }
        /// <summary>
        /// Writes the same column set as UpdateSaved; the change event carries the Create verb.
        /// </summary>
        private Boolean InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string MyQ = @"INSERT INTO fertilityplans (fertilityplanid,deleted,farmcontactid,farmid,cropyear,datecreated,description,fertilityplantitle,pricelistid) VALUES (@fertilityplanid,@deleted,@farmcontactid,@farmid,@cropyear,@datecreated,@description,@fertilityplantitle,@pricelistid);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(MyQ, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@fertilityplanid", FertilityPlanID);
                        long lDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);
                        cmd.Parameters.AddWithValue("@fertilityplantitle", FertilityPlanTitle);
                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);

                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilityPlan_Changed(FertilityPlanID, FarmID, Deleted, CREventTypeVerb.Create);
                }

            }
            return true;
        }

        /// <summary>
        /// Calls NewDeletedRevision before marking the row deleted.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        public bool Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The id and farm are copied into locals because ClearObject below empties the
            // properties, and the event after the lock still needs the original values.
            Guid FertilityPlanID = this.FertilityPlanID;
            Guid FarmID = this.FarmID;

            lock (typeof(DatabaseLocker))
            {
                // The row stays in the table with deleted = 1; its other columns are left
                // unchanged.
                string MyQuery = "Update fertilityplans set deleted = 1 WHERE fertilityplanid=@fertilityplanid"; 
                using (var long_connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(MyQuery, long_connection))
                    {
                        long_connection.Open();
                        cmd.Parameters.AddWithValue("@fertilityplanid", FertilityPlanID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    long_connection.Close();
                }
            }
            // ClearObject reset Deleted to false, so it is set back to true here; Delete therefore
            // always returns true, even when no row matched the id.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilityPlan_Changed(FertilityPlanID, FarmID, Deleted, CREventTypeVerb.Destroy);
            }
            return Deleted;
        }



        #region These are here to bind UI components in Mobile

        /// <summary>
        /// Behaves like Farm, but typed as IFarm.
        /// </summary>
        public IFarm IFarm
        {
            get { return new Farm_Desktop(DBInfo, FarmID); }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }

        #endregion // These are here to bind UI components in Mobile


        public void IFixFertilityPlanCropPlantingBlends()
        {
            FertilityPlan_Manager.FixFertilityPlanCropPlantingBlends(this);
        }

        /// <summary>
        /// Casts the concrete blends returned by FertilityPlanBlends to the interface type and
        /// collects them into a new list.
        /// </summary>
        public List<IFertilityPlanBlend> IFertilityPlanBlends()
        {
            return this.FertilityPlanBlends().Cast<IFertilityPlanBlend>().ToList();
        }

        public IFertilityPlanCropPlanting IFertilityPlanCropPlanting(ICropPlanting cropPlanting)
        {
            return FertilityPlan_Manager.FertilityPlanCropPlanting(this, cropPlanting);
        }

        public List<IFertilityPlanCropPlanting> IFertilityPlanCropPlantings()
        {
            return this.FertilityPlanCropPlantings().Cast<IFertilityPlanCropPlanting>().ToList();
        }



    }
}
