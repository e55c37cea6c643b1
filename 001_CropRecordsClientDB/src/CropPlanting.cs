/*
 * Maps one row of the cropplantings SQLite table to an object and back, and fetches records
 * related to that planting. A constructor given an ID calls Load, which queries the row and copies
 * its columns in through LoadFromDataRow. Save decides between insert and update by querying for
 * the ID. Save and Delete notify DBInfo.CREventSource after writing, when it is set. Each query
 * written in this class, except the one in CropsAndVarietiesPlantedString, runs under a lock on
 * typeof(DatabaseLocker) and opens its own connection from DBInfo.ConnectionString. Related lists
 * come from CropPlantingManager and CropPlantingZoneYield_Manager, which receive this instance.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;

using System.Data;
using System.Diagnostics;
using System.Linq;
using CropRecordsClientDB;

using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sorting through either CompareTo overload orders plantings by their field only, not by crop
    /// year or ID.
    /// </summary>
    public class CropPlanting : BaseRow, IComparable<CropPlanting>, ICropPlanting, ICropPlantingProperties, IComparable<ICropPlanting>
    {
        public override Guid RowID()
        {
            return CropPlantingID;
        }

        #region PublicProperties

        /// <summary>
        /// Each read builds a new Field from DBInfo and the current FieldID, and the result is not
        /// kept. Assigning a Field copies only its FieldID. Assigning null leaves FieldID
        /// unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Field Field
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }

        /// <summary>
        /// Same behaviour as Field, typed as the interface: a new object on each read, and only
        /// FieldID is copied on assignment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IField IField
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }

        /// <summary>
        /// Each read builds a new Farm_Desktop from FarmID. Assigning copies only FarmID, and null
        /// is ignored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(DBInfo, FarmID);
            }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFarm IFarm
        {
            get
            {
                return new Farm_Desktop(DBInfo, FarmID);
            }
            set
            {
                if (value != null)
                {
                    FarmID = value.FarmID;
                }
            }
        }
        public double Acres { get; set; }
        public int CropYear { get; set; }
        /// <summary>
        /// Guid.Empty marks a planting without an ID. SaveObject and Save(Revision) replace it with
        /// a new Guid before writing.
        /// </summary>
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public string CropToNorth { get; set; } = "";
        public string CropToSouth { get; set; } = "";
        public string CropToEast { get; set; } = "";
        public string CropToWest { get; set; } = "";
        public string PlantingDescription { get; set; } = "";
        /// <summary>
        /// Stored as the integer 1 or 0. True is both the initial value and the value ClearObject
        /// restores.
        /// </summary>
        public bool AcresLinkedToField { get; set; } = true;
        /// <summary>
        /// Written as shorts. LoadFromDataRow reads them back as Int64, and Convert.ToInt16 throws
        /// OverflowException for a stored value outside the short range.
        /// </summary>
        public short SeedingPercentComplete { get; set; }
        public short HarvestPercentComplete { get; set; }
        /// <summary>
        /// Stored as yyyy-MM-dd text. DateOnly.MinValue is the default and is also what an
        /// unparsable stored value reads back as. ClearObject does not reset StartDate or EndDate.
        /// </summary>
        public DateOnly StartDate { get; set; } = DateOnly.MinValue;
        public DateOnly EndDate { get; set; } = DateOnly.MinValue;
        public bool Active { get; set; } = true;
        public Guid FieldRegionID { get; set; } = Guid.Empty;

        #endregion PublicProperties

        #region Generated

        /// <summary>
        /// No query runs here, so every column keeps its default. A later Save finds no row for the
        /// newly assigned ID and inserts one.
        /// </summary>
        public CropPlanting(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// init runs before Load so TableName and ObjectName are set. An empty or unknown ID leaves
        /// a cleared object that still carries that ID.
        /// </summary>
        public CropPlanting(DBInfo dbinfo, Guid cropPlantingID)
        {
            init();
            DBInfo = dbinfo;
            Load(cropPlantingID);
        }

        private void init()
        {
            // Names the table and object for the base class. The SQL in this class spells out
            // cropplantings directly rather than reading TableName.
            TableName = "cropplantings";
            ObjectName = "cropplanting";
        }
        #endregion

        /// <summary>
        /// Returns true only when a row with this ID was found; a soft-deleted row is still found.
        /// </summary>
        public bool Load(Guid CropPlantingIDToLoad)
        {
            bool ret = false;
            // An empty ID skips the query, so ret stays false and the object is cleared below.
            if (CropPlantingIDToLoad == Guid.Empty)
            {
            }
            else
            {
                // Locking on the type object serializes this read with every other block in the
                // process that locks typeof(DatabaseLocker).
                lock (typeof(DatabaseLocker))
                {
                    string str = "SELECT * FROM cropplantings WHERE cropplantingid=@cropplantingid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand comm = new SQLiteCommand(str, conn))
                        {
                            comm.Parameters.AddWithValue("@cropplantingid", CropPlantingIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first row is used, since the ID is the lookup key.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr1 = dt.Rows[0];
                                    CropPlantingID = CropPlantingIDToLoad;
                                    LoadFromDataRow(dr1);
                                    ret = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // On a miss, ClearObject blanks every column including the ID, and the requested ID is
            // then put back. A later Save therefore inserts under that same ID, or under a fresh
            // one when it was Guid.Empty. ExistsInDatabase is not changed on a miss.
            if (ret == false)
            {
                ClearObject();
                CropPlantingID = CropPlantingIDToLoad;
            }

            return ret;
        }

        /// <summary>
        /// Expects a full cropplantings row. Direct casts throw InvalidCastException if acres is
        /// not a double, if a flag or percent column is not Int64, or if fieldregionid is not a
        /// Guid.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            // new Guid(string) throws FormatException when the stored ID text is not in a Guid
            // format.
            CropPlantingID = new Guid(dr1["cropplantingid"].ToString());
            FieldID = new Guid(dr1["fieldid"].ToString());
            FarmID = new Guid(dr1["farmid"].ToString());
            Acres = (Double)dr1["acres"];
            int CropYearTemp = 0;
            // A cropyear that does not parse leaves CropYear at 0 instead of throwing.
            Int32.TryParse(dr1["cropyear"].ToString(), out CropYearTemp);
            CropYear = CropYearTemp;
            CropToNorth = dr1["croptonorth"].ToString();
            CropToSouth = dr1["croptosouth"].ToString();
            CropToEast = dr1["croptoeast"].ToString();
            CropToWest = dr1["croptowest"].ToString();
            PlantingDescription = dr1["plantingdescription"].ToString();
            Int64 tempA = (Int64)dr1["acreslinkedtofield"];
            // A stored 0 reads as false, and any other integer reads as true.
            AcresLinkedToField = (tempA == 0) ? false : true;
            Int64 tempSP = (Int64)dr1["seedingpercentcomplete"];
            SeedingPercentComplete = Convert.ToInt16(tempSP);
            Int64 tempHP = (Int64)dr1["harvestpercentcomplete"];
            HarvestPercentComplete = Convert.ToInt16(tempHP);

            Int64 tempDel = (Int64)dr1["deleted"];
            Deleted = (tempDel == 0) ? false : true;

            Int64 tempActive = (Int64)dr1["active"];
            Active = (tempActive == 0) ? false : true;

            FieldRegionID = (Guid)dr1["fieldregionid"];
            // Dates are text written by UpdateSaved or InsertNew. Empty or unparsable values fall
            // back to DateOnly.MinValue rather than throwing.
            if (DateOnly.TryParse(dr1["startdate"].ToString(), out DateOnly startDateResult))
            {
                StartDate = startDateResult;
            }
            else
            {
                StartDate = DateOnly.MinValue;
            }
            if (DateOnly.TryParse(dr1["enddate"].ToString(), out DateOnly endDateResult))
            {
                EndDate = endDateResult;
            }
            else
            {
                EndDate = DateOnly.MinValue;
            }

            // Marks the object as saved whenever it is filled from a row, whether or not Load made
            // the call.
            ExistsInDatabase = true;
        }


        /// <summary>
        /// Re-reads by the current ID. After Delete has cleared the ID, this becomes a Load of
        /// Guid.Empty and returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(CropPlantingID);
        }


        /// <summary>
        /// Resets columns to the same defaults as the property initializers. StartDate, EndDate and
        /// ExistsInDatabase keep their current values.
        /// </summary>
        private void ClearObject()
        {
            CropPlantingID = Guid.Empty;
            FieldID = Guid.Empty;
            FarmID = Guid.Empty;
            Acres = 0;
            CropYear = 0;
            CropToNorth = "";
            CropToSouth = "";
            CropToEast = "";
            CropToWest = "";
            PlantingDescription = "";
            AcresLinkedToField = true;
            SeedingPercentComplete = 0;
            HarvestPercentComplete = 0;
            Deleted = false;
            Active = true;
            FieldRegionID = Guid.Empty;

            return;
        }

        /// <summary>
        /// Saves without a new revision. Both branches call SaveObject(false), which chooses insert
        /// or update by its own query, so ExistsInDatabase does not change the outcome.
        /// </summary>
        public void Save(Revision revision)
        {
            if (CropPlantingID == Guid.Empty)
                CropPlantingID = Guid.NewGuid();
            if (ExistsInDatabase == false)
            {
                SaveObject(false);
            }
            else
            {
                SaveObject(false);
            }

        }

        /// <summary>
        /// Saves with a new revision. Returns true whenever no exception escapes.
        /// </summary>
        public bool Save()
        {
            bool ret = SaveObject(true);
            return ret;
        }

        /// <summary>
        /// Insert or update is chosen by querying for the ID rather than trusting ExistsInDatabase.
        /// The check also matches rows with deleted = 1, so such a row is updated and takes the
        /// object's own Deleted value.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            if (CropPlantingID == Guid.Empty)
                CropPlantingID = Guid.NewGuid();
            bool AlreadyExists = false;
            // The lock is released between this existence check and the write. UpdateSaved or
            // InsertNew then takes it again.
            lock (typeof(DatabaseLocker))
            {
                string str = "Select cropplantingid From cropplantings WHERE cropplantingid = @cropplantingid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand comm = new SQLiteCommand(str, conn))
                    {
                        conn.Open();
                        comm.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt.Rows.Count > 0)
                            {
                                AlreadyExists = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }
            if (AlreadyExists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
            return true;
        }

        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // NewRevision is called before the UPDATE runs, while the object still holds the
                // values about to be written.
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Every column except cropplantingid is overwritten from the object, so properties
                // still at their defaults replace whatever was stored.
                string str = "UPDATE cropplantings " +
                    "SET fieldid=@fieldid,farmid=@farmid,acres=@acres,cropyear=@cropyear," +
                    "croptonorth = @croptonorth, croptosouth=@croptosouth, croptoeast = @croptoeast, croptowest=@croptowest," +
                    "plantingdescription = @plantingdescription, acreslinkedtofield=@acreslinkedtofield, seedingpercentcomplete = @seedingpercentcomplete, " +
                    "harvestpercentcomplete = @harvestpercentcomplete, deleted = @deleted, active = @active, fieldregionid = @fieldregionid, startdate = @startdate, enddate = @enddate  " +
                    "WHERE cropplantingid=@cropplantingid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand comm = new SQLiteCommand(str, conn))
                    {
                        comm.Parameters.AddWithValue("@fieldid", FieldID);
                        comm.Parameters.AddWithValue("@farmid", FarmID);
                        comm.Parameters.AddWithValue("@acres", Acres);
                        comm.Parameters.AddWithValue("@cropyear", CropYear);
                        comm.Parameters.AddWithValue("@croptonorth", CropToNorth);
                        comm.Parameters.AddWithValue("@croptosouth", CropToSouth);
                        comm.Parameters.AddWithValue("@croptoeast", CropToEast);
                        comm.Parameters.AddWithValue("@croptowest", CropToWest);
                        comm.Parameters.AddWithValue("@plantingdescription", PlantingDescription);
                        // Booleans are written as 1 or 0 to match the Int64 reads in
                        // LoadFromDataRow.
                        long acresLinked = (AcresLinkedToField == true) ? 1 : 0;
                        comm.Parameters.AddWithValue("@acreslinkedtofield", acresLinked);
                        comm.Parameters.AddWithValue("@cropplantingid", CropPlantingID);

                        comm.Parameters.AddWithValue("@seedingpercentcomplete", SeedingPercentComplete);
                        comm.Parameters.AddWithValue("@harvestpercentcomplete", HarvestPercentComplete);
                        long delLong = (Deleted == true) ? 1 : 0;
                        comm.Parameters.AddWithValue("@deleted", delLong);

                        long activeLong = (Active == true) ? 1 : 0;
                        comm.Parameters.AddWithValue("@active", activeLong);
                        comm.Parameters.AddWithValue("@fieldregionid", FieldRegionID);
                        // Dates go in as ISO text. For example, a StartDate of MinValue is stored
                        // as 0001-01-01, which LoadFromDataRow parses back to MinValue.
                        comm.Parameters.AddWithValue("@startdate",StartDate.ToString("yyyy-MM-dd"));
                        comm.Parameters.AddWithValue("@enddate", EndDate.ToString("yyyy-MM-dd"));
                        comm.ExecuteNonQuery();
                    }
                    conn.Close();

                }
                // The Update event is raised inside the lock, and only after ExecuteNonQuery
                // returns. It is skipped when DBInfo.CREventSource is null.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropPlanting_Changed(FarmID, FieldID, CropPlantingID, CropYear, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Saves a new crop planting into the database.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Writes the same columns as UpdateSaved plus cropplantingid as the new key. A
                // duplicate key is avoided only because SaveObject checked for the ID first.
                string str = "INSERT INTO cropplantings (cropplantingid,deleted,fieldid," +
                "farmid,acres,cropyear, croptonorth, croptosouth, croptoeast, croptowest, plantingdescription," +
                "acreslinkedtofield, seedingpercentcomplete, harvestpercentcomplete, active, fieldregionid, startdate, enddate" +
                ") VALUES (@cropplantingid,@deleted,@fieldid,@farmid,@acres,@cropyear,@croptonorth,@croptosouth,@croptoeast,@croptowest,@plantingdescription," +
                "@acreslinkedtofield, @seedingpercentcomplete, @harvestpercentcomplete, @active, @fieldregionid, @startdate, @enddate);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand comm = new SQLiteCommand(str, conn))
                    {
                        comm.Parameters.AddWithValue("@fieldid", FieldID);
                        comm.Parameters.AddWithValue("@farmid", FarmID);
                        comm.Parameters.AddWithValue("@acres", Acres);
                        comm.Parameters.AddWithValue("@cropyear", CropYear);

                        comm.Parameters.AddWithValue("@croptonorth", CropToNorth);
                        comm.Parameters.AddWithValue("@croptosouth", CropToSouth);
                        comm.Parameters.AddWithValue("@croptoeast", CropToEast);
                        comm.Parameters.AddWithValue("@croptowest", CropToWest);
                        comm.Parameters.AddWithValue("@plantingdescription", PlantingDescription);
                        long acresLinked = (AcresLinkedToField == true) ? 1 : 0;
                        comm.Parameters.AddWithValue("@acreslinkedtofield", acresLinked);
                        comm.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        comm.Parameters.AddWithValue("@seedingpercentcomplete", SeedingPercentComplete);
                        comm.Parameters.AddWithValue("@harvestpercentcomplete", HarvestPercentComplete);
                        long delLong = (Deleted == true) ? 1 : 0;
                        comm.Parameters.AddWithValue("@deleted", delLong);

                        long activeLong = (Active == true) ? 1 : 0;
                        comm.Parameters.AddWithValue("@active", activeLong);
                        comm.Parameters.AddWithValue("@fieldregionid", FieldRegionID);
                        comm.Parameters.AddWithValue("@startdate", StartDate.ToString("yyyy-MM-dd"));
                        comm.Parameters.AddWithValue("@enddate", EndDate.ToString("yyyy-MM-dd"));
                        comm.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Same notification as UpdateSaved, but with the Create verb.
                    DBInfo.CREventSource.CropPlanting_Changed(FarmID, FieldID, CropPlantingID, CropYear, CREventTypeVerb.Create);
                }
            }
        }

        public bool Delete()
        {
            // Deletes with a deleted-state revision recorded first.
            bool ret = Delete(true);
            return ret;
        }

        /// <summary>
        /// Soft delete: the row stays with deleted = 1, and the in-memory object is cleared.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                // Runs before ClearObject, while the fields still describe the planting being
                // deleted.
                NewDeletedRevision();
            }
            // The identifiers and year are copied first because ClearObject blanks them, and the
            // change event must carry the original values.
            Guid farmID = FarmID;
            Guid fieldID = FieldID;
            Guid cropPlantingID = CropPlantingID;
            int cropYear = CropYear;
            lock (typeof(DatabaseLocker))
            {
                string str = "Update cropplantings set deleted = 1 WHERE cropplantingid=@cropplantingid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand comm = new SQLiteCommand(str, conn))
                    {
                        conn.Open();
                        // Binds the ID before ClearObject runs two lines later.
                        comm.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        comm.ExecuteNonQuery();
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            // Set after ClearObject, which resets Deleted to false. ExistsInDatabase is left as it
            // was.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.CropPlanting_Changed(farmID, fieldID, cropPlantingID, cropYear, CREventTypeVerb.Destroy);
            }

            // Always true when no exception escapes.
            return Deleted;
        }

        /// <summary>
        /// Compares the Field objects built from each FieldID. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(CropPlanting cropPlanting2)
        {
            Field fld = Field;
            Field fld2 = cropPlanting2.Field;
            return (fld.CompareTo(fld2));
        }
        /// <summary>
        /// Same comparison through IField, so mixed implementations of ICropPlanting can be sorted
        /// together.
        /// </summary>
        public int CompareTo(ICropPlanting cropPlanting2)
        {
            IField fld = IField;
            IField fld2 = cropPlanting2.IField;
            return (fld.CompareTo(fld2));
        }

 

        public List<IFertilityPlanCropPlanting> IFertilityPlanCropPlantings()
        {
            // The manager receives this instance, and each call returns a new list cast to the
            // interface. An element not implementing the interface throws InvalidCastException.
            return CropPlantingManager.FertilityPlanCropPlantings(this).Cast<IFertilityPlanCropPlanting>().ToList();
        }

        public ICropPlantingHydrology CropPlantingHydrology()
        {
            // Builds the hydrology object for this planting's ID and sets CropPlantingID on it
            // again through the initializer.
            return new CropPlantingHydrology_Desktop(DBInfo, CropPlantingID) { CropPlantingID = CropPlantingID };
        }

        /// <summary>
        /// Returns string for UI showing all crops and the varieties of that crop planted
        /// </summary>
        public string CropsAndVarietiesPlantedString()
        {
            string sb = "";
            // The left joins keep a planting variety that has no matching cropvarieties or crops
            // row. Its missing text columns then read as empty strings through DBNull.ToString.
            // Unlike the other queries in this class, this one runs without the DatabaseLocker
            // lock.
            string str = "SELECT cropplantingvarieties.cropvarietyid as cropvarietyid1, cropplantingvarieties.cropvarietyname as cropvarietyname1, " +
                        "cropvarieties.cropvariety as cropvarietydescription1, crops.crop as cropname1 " +
                        "FROM cropplantingvarieties " +
                        "LEFT JOIN cropvarieties on cropvarieties.cropvarietyid = cropplantingvarieties.cropvarietyid " +
                        "LEFT JOIN crops on cropvarieties.cropid = crops.cropid " +
                        "WHERE cropplantingvarieties.cropplantingid=@cropplantingid and cropplantingvarieties.deleted = 0";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand comm = new SQLiteCommand(str, conn))
                {
                    comm.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(comm, TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Direct cast: cropvarietyid must be a non-null Guid in every
                                    // row.
                                    Guid cropVarietyID1 = (Guid)dr["cropvarietyid1"];
                                    string cropVarietyName1 = dr["cropvarietyname1"].ToString();
                                    string cropVarietyDescription1 = dr["cropvarietydescription1"].ToString();
                                    string cropName1 = dr["cropname1"].ToString();
                                    // A separator goes before every entry but the first. If an
                                    // entry appends an empty string while sb is still empty, the
                                    // next entry gets no separator.
                                    if (sb != "")
                                    {
                                        sb += ", ";
                                    }
                                    // An empty variety ID uses the stored cropvarietyname as is.
                                    // Otherwise the crop name is shown, followed by the variety
                                    // description in parentheses when there is one. Example: rows
                                    // (empty ID, "Mix A") and (set ID, crop "Wheat", variety
                                    // "Early") give "Mix A, Wheat(Early)".
                                    if (cropVarietyID1 == Guid.Empty)
                                    {
                                        sb += cropVarietyName1;
                                    }
                                    else
                                    {
                                        if (String.Compare(cropVarietyDescription1, "") == 0)
                                        {
                                            sb += cropName1;
                                        }
                                        else
                                        {
                                            sb += cropName1 + "(" + cropVarietyDescription1 + ")";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return sb;

        }

        public List<IFieldWorkOrder> IFieldWorkOrders()
        {
            // The seeding, harvesting and spray variants below follow the same pattern and differ
            // only in which manager query they call.
            return CropPlantingManager.FieldWorkOrders(this).Cast<IFieldWorkOrder>().ToList();
        }

        public List<IFieldWorkOrder> IFieldWorkOrdersWithHarvesting()
        {
            return CropPlantingManager.FieldWorkOrdersWithHarvesting(this).Cast<IFieldWorkOrder>().ToList();
        }
 
        public List<IFieldWorkOrder> IFieldWorkOrdersWithSeeding()
        {
            return CropPlantingManager.FieldWorkOrdersWithSeeding(this).Cast<IFieldWorkOrder>().ToList();
        }

        public List<IFieldWorkOrder> IFieldWorkOrdersWithSpray()
        {
            return CropPlantingManager.FieldWorkOrdersWithSpray(this).Cast<IFieldWorkOrder>().ToList();
        }

        public List<ICropPlantingYield> ICropPlantingYields(bool includeCropPlantingVarietyYields)
        {
            // The flag is passed to the manager unchanged.
            return CropPlantingManager.CropPlantingYields(this, includeCropPlantingVarietyYields).Cast<ICropPlantingYield>().ToList();
        }

        public List<ICropPlantingVariety> IVarieties()
        {
            return CropPlantingManager.Varieties(this).Cast<ICropPlantingVariety>().ToList();
        }

        public List<IVariableRatePrescriptionExport> IVariableRatePrescriptionExports()
        {
            return CropPlantingManager.VariableRatePrescriptionExports(this).Cast<IVariableRatePrescriptionExport>().ToList();
        }

        public double IEstimatedAcresGPS()
        {
            // The estimate comes entirely from the manager; nothing is computed or cached here.
            return CropPlantingManager.EstimatedAcresGPS(this);
        }

        public ICropPlantingSummaryImage GetICropPlantingSummaryImage(string summaryImageType, string summaryImageName)
        {
            return CropPlantingManager.CropPlantingSummaryImage(this, summaryImageType, summaryImageName);
        }

        public IYPPReport GetIYPPReport()
        {
            return CropPlantingManager.YPPReport(this);
        }

        public List<ICropPlantingZoneYield> ICropPlantingZoneYields()
        {
            // Zone yields come from a separate manager class, but as with the other lookups this
            // instance is passed in.
            return CropPlantingZoneYield_Manager.CropPlantingZoneYields(this).Cast<ICropPlantingZoneYield>().ToList();
        }

        public List<ICropPlantingZoneYield> ICropPlantingZoneYieldsForTenZones()
        {
            return CropPlantingZoneYield_Manager.CropPlantingZoneYieldsForTenZones(this).Cast<ICropPlantingZoneYield>().ToList();
        }

        /// <summary>
        /// Returns a list of prescriptions with zoneindex, zonewidth, units, and prescriptionvalues initialized.  Does not get shape.
        /// </summary>
        /// <returns>List of IVariableRatePrescription, without the shape part.</returns>
        public List<IVariableRatePrescription> IVariableRatePrescriptions()
        {
            return CropPlantingManager.VariableRatePrescriptions(this).Cast<IVariableRatePrescription>().ToList();

        }

        /// <summary>
        /// Runs the variety query on every read. The shape is "year (description) - crops  acres
        /// ac". With an empty PlantingDescription, two spaces fall between the year and the dash.
        /// Acres of 80.5 end the text as "80.5 ac".
        /// </summary>
        public string YearAndCropDescription
        {
            get
            {
                string plantingDesc = (String.IsNullOrEmpty(PlantingDescription)) ? "" : "(" + PlantingDescription + ")";
                return $"{CropYear.ToString()} {plantingDesc} - {CropsAndVarietiesPlantedString().ToString()}  {Acres} ac";
            }
        }
    }
}
