/*
 * Represents one row of the SQLite farms table as an editable object and implements the shared
 * IFarm interface over it. Load reads a row by farmid into the properties through LoadFromDataRow,
 * and Clear resets them when no row is found. Save or Save(Revision) writes them back through
 * SaveObject, which picks UPDATE or INSERT by first checking whether the farmid already exists,
 * while Delete only marks the row deleted. Every database step here opens its own connection from
 * DBInfo.ConnectionString inside a lock on the DatabaseLocker type. The list methods return fields
 * and crop plantings linked to this farm through active, undeleted farmfieldsettings rows, and
 * most interface methods hand this farm to Farm_Manager and cast what comes back.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;

// These classes are designed to duplicate the system objects stored in the database,
// and let programmers interface with them in a more natural way.
namespace CropRecordsClientDB
{
    /// <summary>
    /// Farms sort by FarmName through both CompareTo overloads, and the base class gets this row's
    /// key from RowID, which returns FarmID.
    /// </summary>
    public class Farm_Desktop : BaseRow, IComparable<Farm_Desktop>, CropRecordsPCL.Models.IFarm
    {
        /// <summary>
        /// Each string property starts empty and each Guid starts as Guid.Empty, the same values
        /// Clear restores, so a fresh unloaded object and a failed Load look the same.
        /// </summary>
        public string YardLandLocation { get; set; } = "";
        public string RMName { get; set; } = "";
        public string RMNumber { get; set; } = "";
        public string GeneralNotes { get; set; } = "";
        public string FileSyncDirectoryName { get; set; } = "";
        public Guid PrimaryServiceProviderID { get; set; } = Guid.Empty;
        /// <summary>
        /// Primary key of the farms row. Guid.Empty means no row is bound: Load skips the query for
        /// it, and SaveObject replaces it with a new Guid before saving.
        /// </summary>
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";
        public string Location { get; set; } = "";
        public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds a system time-zone ID string. TimeZoneInfo resolves it, and ProvinceFromTimeZone
        /// matches it against four fixed names.
        /// </summary>
        public string TimeZone { get; set; } = "";
        public string Country { get; set; } = "";
        public string Province { get; set; } = "";
        public string City { get; set; } = "";
        public string UTMZone { get; set; } = "";
        public string SoilTestPrefix { get; set; } = "";
        public string SoilTestSampleUnit { get; set; } = "";
        public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; } = String.Empty;
        public string ShortFarmName { get; set; } = String.Empty;

        /// <summary>
        /// Builds a farm bound to a database without reading anything. With FarmID still empty, the
        /// first Save inserts a new row under a freshly generated Guid.
        /// </summary>
        public Farm_Desktop(DBInfo dbinfo) : base()
        {
            // init sets TableName and ObjectName for this row type and runs before any other step.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the farm with the given ID at once. If FarmID is Guid.Empty or no row matches, the
        /// object is left cleared with FarmID empty rather than throwing.
        /// </summary>
        public Farm_Desktop(DBInfo dbinfo, Guid FarmID) : base()
        {
            init();
            // DBInfo has to be assigned before Load, because Load builds its connection from
            // DBInfo.ConnectionString.
            this.DBInfo = dbinfo;
            Load(FarmID);
        }

        /// <summary>
        /// Derives a province only from TimeZone, by exact case-sensitive match. "Canada Central
        /// Standard Time" and "Saskatchewan" both give Saskatchewan, "Central Standard Time" gives
        /// Manitoba, "Mountain Standard Time" gives Alberta, and any other value gives "unknown".
        /// The stored Province property is never consulted.
        /// </summary>
        public string ProvinceFromTimeZone
        {
            get
            {
                string province = "unknown";
                if (this.TimeZone == "Canada Central Standard Time")
                {
                    province = "Saskatchewan";
                }
                else if (this.TimeZone == "Saskatchewan")
                {
                    province = "Saskatchewan";
                }
                else if (this.TimeZone == "Central Standard Time")
                {
                    province = "Manitoba";
                }
                else if (this.TimeZone == "Mountain Standard Time")
                {
                    province = "Alberta";
                }

                return province;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Company OwnedByCompany
        {
            get
            {
                return new Company(this.DBInfo, OwnedByCompanyID);
            }
            set
            {
                // A null value is ignored, so this setter can't clear OwnedByCompanyID; only the
                // ID property itself can be set back to Guid.Empty.
                if (value != null)
                {
                    this.OwnedByCompanyID = value.CompanyID;
                }
            }
        }

        /// <summary>
        /// Resolved again from the TimeZone string on every read; nothing is cached.
        /// </summary>
        public TimeZoneInfo TimeZoneInfo
        {
            get
            {
                try
                {
                    // FindSystemTimeZoneById throws for an ID the system doesn't recognise. That
                    // exception is logged through NLog and null is returned, so callers must check
                    // for null.
                    return TimeZoneInfo.FindSystemTimeZoneById(this.TimeZone);
                }
                catch (Exception e)
                {
                    var Log = NLog.LogManager.GetCurrentClassLogger();
                    Log.Error(e);
                    return null;
                }
            }
        }


        /// <summary>
        /// Works like OwnedByCompany but over PrimaryServiceProviderID: each get builds a new
        /// Company, and a null set is ignored.
        /// </summary>
        public Company PrimaryServiceProvider
        {
            get
            {
                return new Company(this.DBInfo, PrimaryServiceProviderID);
            }
            set
            {
                if (value != null)
                {
                    this.PrimaryServiceProviderID = value.CompanyID;
                }
            }
        }

        /// <summary>
        /// DefaultUnits and GrowerId are not read by LoadFromDataRow, reset by Clear or written by
        /// the save methods in this class. They hold only what a caller assigns.
        /// </summary>
        public string DefaultUnits { get; set; }

        public Guid? GrowerId { get; set; }

        /// <summary>
        /// Orders by FarmName with string.CompareTo, which uses the current culture. other must not
        /// be null, or this throws NullReferenceException.
        /// </summary>
        public int CompareTo(Farm_Desktop other)
        {
            return this.FarmName.CompareTo(other.FarmName);
        }

        #region Added For File Sync Support

        /// <summary>
        /// LoadFromDataRow unboxes acres with a direct double cast, so the column value must arrive
        /// as a non-null double.
        /// </summary>
        public double Acres { get; set; }
        /// <summary>
        /// NewFarm, TestFarm and ListInDirectory are stored in the table as Int64 0 or 1, and any
        /// non-zero stored value loads as true.
        /// </summary>
        public bool NewFarm { get; set; }
        public bool TestFarm { get; set; }


        public bool ListInDirectory { get; set; }
        /// <summary>
        /// Both depths are read with direct Int64 casts, so those columns must hold non-null
        /// integers.
        /// </summary>
        public long SoilTestSampleDepth0 { get; set; }
        public long SoilTestSampleDepth1 { get; set; }
        public double PolygridSoilTestAreaPerSampleDefault { get; set; }
        /// <summary>
        /// Backing field for AcresUnit. It holds exactly what the row stored, and the save methods
        /// write this raw value back, not the "acres" default.
        /// </summary>
        string acresUnit = "";
        public string AcresUnit
        {
            get
            {
                // An empty stored unit reads as "acres". For example, a row with acresunit ""
                // gives AcresUnit "acres", while acresUnit stays "" and is saved as "".
                if (this.acresUnit == "")
                {
                    return "acres";
                }
                else
                {
                    return this.acresUnit;
                }

            }

            set
            {
                this.acresUnit = value;
            }
        }

        #endregion

        /// <summary>
        /// Re-reads the row for the current FarmID and overwrites any unsaved changes. With FarmID
        /// empty or no matching row, the object is cleared and false is returned.
        /// </summary>
        public bool Reload()
        {
            return Load(FarmID);
        }
        /// <summary>
        /// Saves with AddRevision true, so NewRevision runs before the UPDATE or INSERT.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        #region IFarmInterface

        /// <summary>
        /// Same FarmName ordering as the Farm_Desktop overload, for comparisons made through the
        /// interface.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IFarm other)
        {
            return this.FarmName.CompareTo(other.FarmName);
        }

        /// <summary>
        /// Returns active, undeleted plantings of the given year on undeleted fields that this farm
        /// links to through an active, undeleted farmfieldsettings row. The planting's own farmid
        /// is selected but not filtered on, so a planting is included because of its field.
        /// </summary>
        public List<CropRecordsPCL.Models.ICropPlanting> CropPlantingsForCropYear(int CropYear)
        {
            List<CropRecordsPCL.Models.ICropPlanting> ret = new List<CropRecordsPCL.Models.ICropPlanting>();

            string sql = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname " +
                "FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "WHERE (((cropplantings.cropyear)=@cropyear) AND (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1));";

            // Only IDs are gathered while the connection is open. The full CropPlanting objects
            // are built after the lock is released and the connection closed.
            List<Guid> cropplantingids = new List<Guid>();

            // Locking on the DatabaseLocker type serialises this block with every other block in
            // this class that takes the same lock.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        // The year is compared for equality, so passing 2023 returns only rows
                        // whose cropyear is 2023.
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                // IDs are taken in the helper's fieldname order, so the returned
                                // list follows that order. A null or empty sorted table leaves the
                                // list empty.
                                DataTable sortedDT = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname");
                                if (sortedDT != null && sortedDT.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in sortedDT.Rows)
                                    {
                                        Guid cropplantingid = (Guid)dr["cropplantingid"];
                                        cropplantingids.Add(cropplantingid);

                                    }
                                }
                            }
                        }
                    }

                    con.Close();
                }
            }

            // Each constructor call gets DBInfo and one ID, and the list keeps the sorted order.
            foreach (Guid cropplantingid in cropplantingids)
            {
                ret.Add(new CropPlanting(DBInfo, cropplantingid));
            }

            return ret;
        }

        /// <summary>
        /// Same joins, filters and ordering as CropPlantingsForCropYear but without the year
        /// filter, so plantings of all years on this farm's linked fields come back in one list.
        /// </summary>
        public List<CropRecordsPCL.Models.ICropPlanting> ICropPlantings()
        {
            List<CropRecordsPCL.Models.ICropPlanting> ret = new List<CropRecordsPCL.Models.ICropPlanting>();

            string sql = "SELECT cropplantings.cropplantingid, cropplantings.farmid, cropplantings.fieldid, cropplantings.plantingdescription, cropplantings.cropyear, fields.fieldname " +
                "FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid " +
                "INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "WHERE ( (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantings.active=1));";

            List<Guid> cropplantingids = new List<Guid>();

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                DataTable sortedDT = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname");
                                if (sortedDT != null && sortedDT.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in sortedDT.Rows)
                                    {
                                        Guid cropplantingid = (Guid)dr["cropplantingid"];
                                        cropplantingids.Add(cropplantingid);

                                    }
                                }
                            }
                        }
                    }

                    con.Close();
                }
            }

            foreach (Guid cropplantingid in cropplantingids)
            {
                ret.Add(new CropPlanting(DBInfo, cropplantingid));
            }

            return ret;
        }

        /// <summary>
        /// Casts the concrete Field list from Fields() to the interface type and keeps its order.
        /// </summary>
        public List<CropRecordsPCL.Models.IField> IFields()
        {
            return Fields().Cast<CropRecordsPCL.Models.IField>().ToList();
        }

        /// <summary>
        /// Passes this farm to Farm_Manager and casts each returned item. Cast throws
        /// InvalidCastException if an item doesn't implement IField.
        /// </summary>
        public List<CropRecordsPCL.Models.IField> IFieldsPlanted(bool includeFieldsPlantedByOtherFarms)
        {
            return Farm_Manager.FieldsPlanted(this, includeFieldsPlantedByOtherFarms).Cast<CropRecordsPCL.Models.IField>().ToList();
        }

        /// <summary>
        /// Same as the overload above, with cropYear also handed to Farm_Manager; the flag is
        /// passed through unchanged.
        /// </summary>
        public List<CropRecordsPCL.Models.IField> IFieldsPlanted(int cropYear, bool includeFieldsPlantedByOtherFarms)
        {
            return Farm_Manager.FieldsPlanted(this, cropYear, includeFieldsPlantedByOtherFarms).Cast<CropRecordsPCL.Models.IField>().ToList();
        }

        public int IMostRecentCropYear()
        {
            return Farm_Manager.MostRecentCropYear(this);
        }

        public List<CropRecordsPCL.Models.ICropPlanting> IGetCropPlantingsForCropYear(int cropYear)
        {
            return Farm_Manager.GetCropPlantingsForCropYear(this, cropYear).Cast<CropRecordsPCL.Models.ICropPlanting>().ToList();
        }

        public List<CropRecordsPCL.Models.IFarmSeedRateCalc> ISeedRates(int cropYear)
        {
            return Farm_Manager.SeedRates(this, cropYear).Cast<CropRecordsPCL.Models.IFarmSeedRateCalc>().ToList();
        }

        public List<CropRecordsPCL.Models.IEquipment> IAirSeeders()
        {
            return Farm_Manager.AirSeeders(this).Cast<CropRecordsPCL.Models.IEquipment>().ToList();
        }

        public List<CropRecordsPCL.Models.IEquipment> IFertilizerApplicators()
        {
            return Farm_Manager.FertilizerApplicators(this).Cast<CropRecordsPCL.Models.IEquipment>().ToList();
        }

        /// <summary>
        /// Returns Farm_Manager's result as is, with no cast.
        /// </summary>
        public CropRecordsPCL.Models.IProductPrice IGetNPriceForCropYear(int cropYear, CropRecordsPCL.Models.Season season)
        {
            return Farm_Manager.GetNPriceForCropYear(this, cropYear, season);
        }
        /// <summary>
        /// Builds a Contact for contactId against this farm's database and asks Farm_Manager for
        /// the farm-contact entry linking the two.
        /// </summary>
        public CropRecordsPCL.Models.IFarmContact FarmContact(Guid contactId)
        {
            var contact = new Contact(this.DBInfo, contactId);
            return Farm_Manager.GetFarmContact(this, contact);
        }

        /// <summary>
        /// Calls the one-argument Farm_Manager.SeedRates, with no crop year passed.
        /// </summary>
        public List<CropRecordsPCL.Models.IFarmSeedRateCalc> ISeedRates()
        {
            return Farm_Manager.SeedRates(this).Cast<CropRecordsPCL.Models.IFarmSeedRateCalc>().ToList();
        }

        /// <summary>
        /// Always throws NotSupportedException, so contacts can't be created through this member on
        /// this class.
        /// </summary>
        public CropRecordsPCL.Models.IFarmContact CreateContact()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region BaseRow overrides

        /// <summary>
        /// Gives BaseRow FarmID as this row's key.
        /// </summary>
        public override Guid RowID()
        {
            return FarmID;
        }

        #endregion

        /// <summary>
        /// Sets the table and object names; both constructors call it first.
        /// </summary>
        private void init()
        {
            this.TableName = "farms";
            this.ObjectName = "farm";
        }

        /// <summary>
        /// FarmID is set to the requested ID before the query and wiped again by Clear if nothing
        /// loads. After a failed Load, FarmID is Guid.Empty, not the ID asked for. Only the first
        /// returned row is used.
        /// </summary>
        public bool Load(Guid FarmIDToLoad)
        {
            FarmID = FarmIDToLoad;
            bool ret = false;
            // Guid.Empty skips the database entirely and goes straight to Clear.
            if (FarmIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM farms WHERE farmid=@farmid";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                        {
                            cmd.Parameters.AddWithValue("@farmid", FarmIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr1 = dt.Rows[0];
                                    ret = LoadFromDataRow(dr1);
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }

            // Clear runs on any miss, so values from an earlier load never survive a failed Load.
            if (!ret)
            {
                Clear();
            }

            return ret;
        }


        /// <summary>
        /// Copies one farms row into the properties, marks ExistsInDatabase, and returns true
        /// whenever no cast throws. Guid, Int64 and double columns are unboxed directly, so a
        /// DBNull or differently typed value throws InvalidCastException. Text columns use
        /// ToString, which turns DBNull into an empty string.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            FarmID = (Guid)dr1["farmid"];
            FarmName = dr1["farmname"].ToString();
            Location = dr1["location"].ToString();
            Acres = (double)dr1["acres"];
            OwnedByCompanyID = (Guid)dr1["ownedbycompanyid"];
            TimeZone = dr1["timezone"].ToString();
            // Flags are stored as integers: 0 reads as false and any other value, for example 2,
            // reads as true.
            long NewFarm_tmp = (Int64)dr1["newfarm"];
            NewFarm = NewFarm_tmp != 0;

            this.FileSyncDirectoryName = dr1["filesyncdirectoryname"].ToString();
            long testfarm = (Int64)dr1["testfarm"];
            this.TestFarm = (testfarm != 0);
            this.Country = dr1["country"].ToString();
            this.Province = dr1["province"].ToString();
            this.City = dr1["city"].ToString();
            long listindirectory = (Int64)dr1["listindirectory"];
            this.ListInDirectory = (listindirectory != 0);
            this.UTMZone = dr1["utmzone"].ToString();
            this.YardLandLocation = dr1["yardlandlocation"].ToString();
            this.RMName = dr1["rmname"].ToString();
            this.RMNumber = dr1["rmnumber"].ToString();
            this.GeneralNotes = dr1["generalnotes"].ToString();
            this.PrimaryServiceProviderID = (Guid)dr1["primaryserviceproviderid"];
            this.SoilTestPrefix = dr1["soiltestprefix"].ToString();
            this.SoilTestSampleDepth0 = (Int64)dr1["soiltestsampledepth0"];
            this.SoilTestSampleDepth1 = (Int64)dr1["soiltestsampledepth1"];
            this.SoilTestSampleUnit = dr1["soiltestsampleunit"].ToString();
            PolygridSoilTestAreaPerSampleDefault = Convert.ToDouble(dr1["polygridsoiltestareapersampledefault"]);
            PolygridSoilTestSampleLocationSelectionStrategyDefault = dr1["polygridsoiltestsamplelocationselectionstrategydefault"].ToString();
            // Writes the backing field directly, so an empty stored unit stays empty and AcresUnit
            // supplies "acres" only when read.
            this.acresUnit = dr1["acresunit"].ToString();
            this.ShortFarmName = dr1["shortfarmname"].ToString();

            // Deleted is read too, so loading a soft-deleted row succeeds and reports Deleted
            // true; Load does not filter on it.
            Int64 Deleted_tmp = (Int64)dr1["deleted"];
            Deleted = Deleted_tmp != 0;

            ExistsInDatabase = true;

            return true;
        }

        /// <summary>
        /// Resets every property that the row maps to back to its default and marks the object as
        /// not in the database. DefaultUnits and GrowerId are left as they were.
        /// </summary>
        private void Clear()
        {
            FarmID = Guid.Empty;
            FarmName = "";
            Location = "";
            Acres = 0;
            OwnedByCompanyID = Guid.Empty;
            TimeZone = "";
            Deleted = false;
            NewFarm = false;
            FileSyncDirectoryName = "";
            TestFarm = false;
            this.Country = "";
            this.Province = "";
            this.City = "";
            this.ListInDirectory = false;
            this.UTMZone = "";
            this.YardLandLocation = "";
            this.RMName = "";
            this.RMNumber = "";
            this.GeneralNotes = "";
            this.PrimaryServiceProviderID = Guid.Empty;
            this.SoilTestPrefix = "";
            this.SoilTestSampleDepth0 = 0;
            this.SoilTestSampleDepth1 = 0;
            this.SoilTestSampleUnit = "";
            PolygridSoilTestAreaPerSampleDefault = 0;
            this.PolygridSoilTestSampleLocationSelectionStrategyDefault = string.Empty;
            acresUnit = "";
            this.ShortFarmName = String.Empty;

            ExistsInDatabase = false;
        }


        #region Save and Insert

        /// <summary>
        /// Saves with AddRevision false, so NewRevision is not called, and SaveObject's result is
        /// discarded.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Upserts the row: an empty FarmID first gets a new Guid, then a SELECT on farmid chooses
        /// between UpdateSaved and InsertNew. It always returns true, and database errors surface
        /// as exceptions instead.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            // Assigning the ID before the existence check means a new object's check finds
            // nothing, so it is inserted under this Guid, which stays on the object afterwards.
            if (FarmID == Guid.Empty)
            {
                FarmID = Guid.NewGuid();
            }

            bool found = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Select farmid From farms WHERE farmid=@farmid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                found = true;
                            }
                        }
                    }
                    con.Close();
                }
            }

            // found is true when at least one row already has this farmid.
            if (found)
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
        /// Writes every mapped property over the row with this farmid, then sets ExistsInDatabase
        /// and raises Farm_Changed with Update when DBInfo has an event source. NewRevision runs
        /// before the lock is taken when AddRevision is true.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE farms SET farmname=@farmname,location=@location,acres=@acres,ownedbycompanyid=@ownedbycompanyid,timezone=@timezone,newfarm=@newfarm,filesyncdirectoryname=@filesyncdirectoryname,testfarm=@testfarm,country=@country,province=@province,city=@city,listindirectory=@listindirectory,utmzone=@utmzone,yardlandlocation=@yardlandlocation,rmname=@rmname,rmnumber=@rmnumber,generalnotes=@generalnotes,primaryserviceproviderid=@primaryserviceproviderid,soiltestprefix=@soiltestprefix,soiltestsampledepth0=@soiltestsampledepth0,soiltestsampledepth1=@soiltestsampledepth1,soiltestsampleunit=@soiltestsampleunit,polygridsoiltestareapersampledefault=@polygridsoiltestareapersampledefault,polygridsoiltestsamplelocationselectionstrategydefault=@polygridsoiltestsamplelocationselectionstrategydefault,acresunit=@acresunit,shortfarmname=@shortfarmname,deleted=@deleted " +
                " WHERE farmid=@farmid;";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@farmname", FarmName);
                        cmd.Parameters.AddWithValue("@location", Location);
                        cmd.Parameters.AddWithValue("@acres", Acres);
                        cmd.Parameters.AddWithValue("@ownedbycompanyid", OwnedByCompanyID);
                        cmd.Parameters.AddWithValue("@timezone", TimeZone);

                        // Booleans go to the table as Int64 0 or 1, matching how LoadFromDataRow
                        // reads them back.
                        Int64 NewFarm_tmp = (NewFarm == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@newfarm", NewFarm_tmp);

                        cmd.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);

                        Int64 TestFarm_tmp = (TestFarm == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@testfarm", TestFarm_tmp);
                        cmd.Parameters.AddWithValue("@country", Country);
                        cmd.Parameters.AddWithValue("@province", Province);
                        cmd.Parameters.AddWithValue("@city", City);

                        Int64 ListInDirectory_tmp = (ListInDirectory == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@listindirectory", ListInDirectory_tmp);
                        cmd.Parameters.AddWithValue("@utmzone", UTMZone);
                        cmd.Parameters.AddWithValue("@yardlandlocation", YardLandLocation);
                        cmd.Parameters.AddWithValue("@rmname", RMName);
                        cmd.Parameters.AddWithValue("@rmnumber", RMNumber);
                        cmd.Parameters.AddWithValue("@generalnotes", GeneralNotes);
                        cmd.Parameters.AddWithValue("@primaryserviceproviderid", PrimaryServiceProviderID);
                        cmd.Parameters.AddWithValue("@soiltestprefix", SoilTestPrefix);
                        cmd.Parameters.AddWithValue("@soiltestsampledepth0", SoilTestSampleDepth0);
                        cmd.Parameters.AddWithValue("@soiltestsampledepth1", SoilTestSampleDepth1);
                        cmd.Parameters.AddWithValue("@soiltestsampleunit", SoilTestSampleUnit);
                        cmd.Parameters.AddWithValue("@polygridsoiltestareapersampledefault", PolygridSoilTestAreaPerSampleDefault);
                        cmd.Parameters.AddWithValue("@polygridsoiltestsamplelocationselectionstrategydefault", PolygridSoilTestSampleLocationSelectionStrategyDefault);
                        // The raw backing field is written, not AcresUnit, so the "acres" read
                        // default is never stored.
                        cmd.Parameters.AddWithValue("@acresunit", acresUnit);
                        cmd.Parameters.AddWithValue("@shortfarmname", ShortFarmName);

                        Int64 Deleted_tmp = (Deleted == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", Deleted_tmp);

                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }

                ExistsInDatabase = true;
                // The change event is raised while the database lock is still held, after the
                // connection has closed.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Farm_Changed(FarmID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Called from SaveObject when no row with this farmid exists. It writes the same columns
        /// as UpdateSaved plus farmid and deleted, then raises Farm_Changed with Create.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO farms (farmid,deleted,farmname,location,acres,ownedbycompanyid,timezone,newfarm,filesyncdirectoryname,testfarm,country,province,city,listindirectory,utmzone,yardlandlocation,rmname,rmnumber,generalnotes,primaryserviceproviderid,soiltestprefix,soiltestsampledepth0,soiltestsampledepth1,soiltestsampleunit,acresunit,polygridsoiltestareapersampledefault,polygridsoiltestsamplelocationselectionstrategydefault,shortfarmname) " +
                "VALUES (@farmid,@deleted,@farmname,@location,@acres,@ownedbycompanyid,@timezone,@newfarm,@filesyncdirectoryname,@testfarm,@country,@province,@city,@listindirectory,@utmzone,@yardlandlocation,@rmname,@rmnumber,@generalnotes,@primaryserviceproviderid,@soiltestprefix,@soiltestsampledepth0,@soiltestsampledepth1,@soiltestsampleunit,@acresunit,@polygridsoiltestareapersampledefault,@polygridsoiltestsamplelocationselectionstrategydefault,@shortfarmname);";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        Int64 Deleted_tmp = (Deleted == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", Deleted_tmp);
                        cmd.Parameters.AddWithValue("@farmname", FarmName);
                        cmd.Parameters.AddWithValue("@location", Location);
                        cmd.Parameters.AddWithValue("@acres", Acres);
                        cmd.Parameters.AddWithValue("@ownedbycompanyid", OwnedByCompanyID);
                        cmd.Parameters.AddWithValue("@timezone", TimeZone);

                        Int64 NewFarm_tmp = (NewFarm == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@newfarm", NewFarm_tmp);

                        cmd.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);

                        Int64 TestFarm_tmp = (TestFarm == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@testfarm", TestFarm_tmp);
                        cmd.Parameters.AddWithValue("@country", Country);
                        cmd.Parameters.AddWithValue("@province", Province);
                        cmd.Parameters.AddWithValue("@city", City);

                        Int64 ListInDirectory_tmp = (ListInDirectory == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@listindirectory", ListInDirectory_tmp);
                        cmd.Parameters.AddWithValue("@utmzone", UTMZone);
                        cmd.Parameters.AddWithValue("@yardlandlocation", YardLandLocation);
                        cmd.Parameters.AddWithValue("@rmname", RMName);
                        cmd.Parameters.AddWithValue("@rmnumber", RMNumber);
                        cmd.Parameters.AddWithValue("@generalnotes", GeneralNotes);
                        cmd.Parameters.AddWithValue("@primaryserviceproviderid", PrimaryServiceProviderID);
                        cmd.Parameters.AddWithValue("@soiltestprefix", SoilTestPrefix);
                        cmd.Parameters.AddWithValue("@soiltestsampledepth0", SoilTestSampleDepth0);
                        cmd.Parameters.AddWithValue("@soiltestsampledepth1", SoilTestSampleDepth1);
                        cmd.Parameters.AddWithValue("@soiltestsampleunit", SoilTestSampleUnit);
                        cmd.Parameters.AddWithValue("@acresunit", acresUnit);
                        cmd.Parameters.AddWithValue("@polygridsoiltestareapersampledefault", PolygridSoilTestAreaPerSampleDefault);
                        cmd.Parameters.AddWithValue("@polygridsoiltestsamplelocationselectionstrategydefault", PolygridSoilTestSampleLocationSelectionStrategyDefault);
                        cmd.Parameters.AddWithValue("@shortfarmname", ShortFarmName);
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                    con.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Farm_Changed(FarmID, CREventTypeVerb.Create);
                }
            }
        }
        #endregion

        /// <summary>
        /// Soft-deletes with AddRevision true, so NewDeletedRevision runs first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets deleted=1 on the row instead of removing it, so Load can still find the row
        /// afterwards. Clear then wipes the object, including FarmID, which is why the ID is
        /// captured in tmp_FarmID first for the Destroy event.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            Guid tmp_FarmID = FarmID;


            lock (typeof(DatabaseLocker))
            {
                string sql = "Update farms set deleted=1 WHERE farmid=@farmid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.ExecuteNonQuery();

                        // Clear resets Deleted to false and FarmID to empty; Deleted is set to
                        // true again after the lock is released.
                        Clear();

                    }
                    con.Close();
                }
            }

            // The object is left as a cleared shell with Deleted true and ExistsInDatabase false.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.Farm_Changed(tmp_FarmID, CREventTypeVerb.Destroy);
            }
        }

        #region All Fields

        /// <summary>
        /// Returns Field objects for every undeleted field linked to this farm through an active,
        /// undeleted farmfieldsettings row, in the helper's fieldname order. Each Field is filled
        /// from its query row with LoadFromDataRow rather than a separate query.
        /// </summary>
        public List<Field> Fields()
        {
            List<Field> ret = new List<Field>();

            string sql = "SELECT fields.* FROM farmfieldsettings INNER JOIN fields on farmfieldsettings.fieldid = fields.fieldid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 " +
                "WHERE fields.deleted=0 and farmfieldsettings.farmid=@farmid";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);

                                if (dt != null)
                                {
                                    // The sorted table is disposed here, and the unsorted dt is
                                    // disposed by its own using block.
                                    using (DataTable sortedDT = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname"))
                                    {
                                        if (sortedDT.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr1 in sortedDT.Rows)
                                            {
                                                Field tmp = new Field(this.DBInfo);
                                                tmp.LoadFromDataRow(dr1);
                                                ret.Add(tmp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    con.Close();
                }
            }
            return ret;
        }
        #endregion

        #region YPP Functions
        /// <summary>
        /// Passes this farm with the name, type and crop year to Farm_Manager and returns its image
        /// unchanged.
        /// </summary>
        public CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.IFarmSummaryImage GetIFarmSummaryImage(string summaryImageName, string summaryImageType, int cropYear)
        {
            return Farm_Manager.GetFarmSummaryImage(this, summaryImageName, summaryImageType, cropYear);
        }
        /// <summary>
        /// Returns Farm_Manager's list for the given type and year as it comes, without a cast.
        /// </summary>
        public List<CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.IFarmSummaryImage> GetIFarmSummaryImagesByType(string summaryImageType, int cropYear)
        {
            return Farm_Manager.GetFarmSummaryImagesByType(this, summaryImageType, cropYear);
        }
        #endregion
    }
}
