/*
 * Maps one row of the SQLite "fields" table onto a Field object. It loads a row by id, copies the
 * columns into properties, and saves by first checking whether the id exists and then running an
 * UPDATE or an INSERT. Delete is a soft delete that sets the deleted column to 1. Each database
 * operation opens its own connection from DBInfo.ConnectionString, so DBInfo must be set before
 * any load or save; both constructors do this. Most query methods for plantings, soil tests, work
 * orders and related data hand this instance to FieldManager or another helper, while a few query
 * tables directly. After an insert, update or delete, DBInfo.CREventSource is told about the
 * change if one is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using CropRecordsCore;
using JalmeDor.Core.Login;
using CropRecordsPCL.Helper;
using System.Linq;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A field is ordered only by FieldName, through StringLogicalComparer, in both CompareTo
    /// overloads. BaseRow uses RowID, which returns FieldID, together with the TableName and
    /// ObjectName that init sets.
    /// </summary>
    public class Field : BaseRow, IComparable<Field>, IField
    {
        /// <summary>
        /// Holds the raw acresunit column. Empty means no unit was stored, and AcresUnit then
        /// reports "acres". Saves write this raw value rather than the property, so an empty unit
        /// stays empty in the database.
        /// </summary>
        private string acresUnit = "";

        /// <summary>
        /// Comma-separated text stored in the landforms column; LandFormsList is the list view of
        /// the same data.
        /// </summary>
        public string LandForms { get; set; } = "";
        /// <summary>
        /// Guid.Empty marks a field with no row yet. SaveObject assigns a new Guid in that case,
        /// and Load with Guid.Empty loads nothing and clears the object.
        /// </summary>
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";
        public string LandLocation { get; set; } = "";
        public string FileSyncDirectoryName { get; set; } = "";
        public string VRWarnings { get; set; } = "";
        public string ShortFieldName { get; set; } = "";

        #region Constructor
        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing. init runs first so the table
        /// and object names are set before anything else.
        /// </summary>
        [JsonConstructor] public Field(DBInfo dbinfo) { init(); DBInfo = dbinfo; }
        /// <summary>
        /// Loads the row for FieldID. If no row is found, Load calls Clear, so FieldID ends up as
        /// Guid.Empty rather than the id that was passed in.
        /// </summary>
        public Field(DBInfo dbinfo, Guid FieldID) { init(); DBInfo = dbinfo; Load(FieldID); }
        #endregion

        #region Items
        /// <summary>
        /// The getter removes every space and then splits on commas, so "hill, low slope" becomes
        /// ["hill", "lowslope"]. An empty LandForms gives a list holding one empty string, not an
        /// empty list. If LandForms is null, Replace throws, the catch swallows the error and an
        /// empty list is returned.
        /// </summary>
        public List<string> LandFormsList
        {
            get
            {
                List<string> list = new List<string>();
                try { list = LandForms.Replace(" ", string.Empty).Split(',').ToList(); }
                catch (Exception e) { }
                return list;
            }
            set
            {
                // Joins with a bare comma, so a list saved here reads back through the getter
                // unchanged as long as its items contain no spaces or commas.
                LandForms = string.Join(",", value);
            }
        }

        /// <summary>
        /// Compares names only, so two different fields with equal names are ordered as equal.
        /// </summary>
        public int CompareTo(Field field2)
        {
            return StringLogicalComparer.Compare(FieldName, field2.FieldName);
        }

        /// <summary>
        /// Read from the database with a direct cast to long; a null in the acresnominal column
        /// makes LoadFromDataRow throw.
        /// </summary>
        public long AcresNominal { get; set; }

        public double AcresGPS { get; set; }

        /// <summary>
        /// Stored as 0 or 1 in the testfield column; any nonzero value reads back as true.
        /// </summary>
        public bool TestField { get; set; }

        public long SoilSurveyPolygonID { get; set; }

        /// <summary>
        /// Falls back to "acres" only while the stored unit is exactly empty; setting the property
        /// to "" restores that default.
        /// </summary>
        public string AcresUnit { get { return (acresUnit == "") ? "acres" : acresUnit; } set { acresUnit = value; } }
        /// <summary>
        /// Latitude and Longitude read as 0.0 when their columns are null, so 0.0 can mean either
        /// "not set" or a real zero coordinate.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// Always records a new revision through SaveObject(true) and returns true; failures
        /// surface as exceptions instead of a false result.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        public int CompareTo(IField field2)
        {
            return StringLogicalComparer.Compare(FieldName, field2.FieldName);
        }

        /// <summary>
        /// Returns an IFieldSoilProperties interface whose Field ID is set to the object's Field ID.
        /// </summary>
        public IFieldSoilProperties FieldSoilProperties() { return new FieldSoilProperties(DBInfo,FieldID) { FieldID = FieldID }; }

        /// <summary>
        /// Builds the desktop hydrology object for this field's database and id, then sets FieldID
        /// again in the initializer.
        /// </summary>
        public IFieldHydrology FieldHydrology() { return new FieldHydrology_Desktop(DBInfo, FieldID) { FieldID = FieldID }; }

        /// <summary>
        /// FieldManager returns concrete CropPlanting objects; Cast exposes them through the
        /// interface without reloading them.
        /// </summary>
        public List<ICropPlanting> ICropPlantings()
        {
            return FieldManager.CropPlantings(this).Cast<ICropPlanting>().ToList();
        }

        /// <summary>
        /// Unlike ICropPlantings, this queries cropplantings directly and keeps only rows for the
        /// given crop year that are not deleted and are active. Each row becomes a new CropPlanting
        /// filled through its own LoadFromDataRow. When nothing matches, an empty list is returned.
        /// </summary>
        public List<ICropPlanting> ICropPlantingsForYear(int CropYear)
        {
            List<ICropPlanting> cropPlantings = new List<ICropPlanting>();
            string sql = "SELECT * FROM cropplantings WHERE fieldid=@fieldid and (deleted = 0) and (cropyear=@cropyear) and active=1";
            // Every database step in this class except FieldOwners runs under this lock on the
            // DatabaseLocker type, so these reads and writes run one at a time.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        // The Guid is bound as a parameter, so it must match how fieldid values
                        // are stored in cropplantings for rows to be found.
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@cropyear", CropYear);
                        using (DataTable DT = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter DA = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DA.Fill(DT);
                                if ((DT != null) && (DT.Rows.Count > 0))
                                {
                                    foreach (DataRow DR in DT.Rows)
                                    {
                                        CropPlanting CP = new CropPlanting(DBInfo);
                                        CP.LoadFromDataRow(DR);
                                        cropPlantings.Add(CP);
                                    }
                                }
                            }
                        }
                    }
                    cnn.Close();
                }
            }

            return cropPlantings;
        }

        /// <summary>
        /// Returns a list of all the fieldowners for the field
        /// </summary>
        public List<IFieldOwner> IFieldOwners()
        {
            // FieldOwners runs its own query and loads each owner; this only casts the result to
            // the interface.
            return FieldOwners().Cast<IFieldOwner>().ToList();
        }
        /// <summary>
        /// Returns a list of strings representing the field area names for the field
        /// </summary>
        public List<string> IGetActiveFieldAreas()
        {
            // Delegated to FieldManager, which receives this whole Field rather than just its id.
            return FieldManager.GetActiveFieldAreas(this);
        }

        /// <summary>
        /// Returns a list of integers representing the Nitrate years.
        /// </summary>
        /// <param name="MaxNYear">The maximum Nitrate year</param>
        public List<int> IGetMostRecentThreeSoilTestNYears(int MaxNYear)
        {
            // Delegated to FieldManager; MaxNYear is passed through unchanged.
            return FieldManager.GetMostRecentThreeSoilTestNYears(this, MaxNYear);
        }

        /// <summary>
        /// Returns the most recent soil test date.
        /// </summary>
        public DateTime? IMostRecentSoilTestDate(bool includeVRMR)
        {
            // includeVRMR is passed through to FieldManager, which decides how tests with that
            // import type are treated.
            return FieldManager.MostRecentSoilTestDate(this, includeVRMR);
        }

        /// <summary>
        /// Gets the most recent SoilTest for a given field area
        /// </summary>
        public ISoilTest IMostRecentSoilTestForFieldAreaAtDate(Guid soilTestFieldAreaID, DateTime reportDate)
        {
            return FieldManager.MostRecentSoilTestForFieldAreaAtDate(this, soilTestFieldAreaID, reportDate);
        }

        /// <summary>
        /// Gets the most recent SoilTest for a given sample name
        /// </summary>
        public ISoilTest IMostRecentSoilTestForSampleNameAtDate(Guid soilTestSampleNameID, DateTime reportDate)
        {
            return FieldManager.MostRecentSoilTestForSampleNameAtDate(this, soilTestSampleNameID, reportDate);
        }

        /// <summary>
        /// Gets the most recent SoilTest for a given field area from a list of soil tests
        /// </summary>
        public ISoilTest IMostRecentSoilTestForFieldAreaAtDate(List<ISoilTest> fieldAreaSoilTests, DateTime ReportDate)
        {
            // Scans the caller's list in its given order and returns the first entry that passes,
            // so the result is the most recent only if the list is sorted newest first. Matching
            // entries must not have ImportType "VRMR", must be dated strictly before ReportDate,
            // and must have a top-soil sample depth according to SoilTestHelper. A test dated
            // exactly at ReportDate is skipped. The result is null when FieldID is Guid.Empty or
            // when nothing matches.
            ISoilTest mostRecentSoilTest = null;

            if (FieldID != Guid.Empty)
            {
                mostRecentSoilTest = fieldAreaSoilTests.FirstOrDefault(t => (t.ImportType != "VRMR") &&
                    (t.ReportDate < ReportDate) && SoilTestHelper.IsTopSoilSampleDepth(t.SampleDepth));
            }

            return mostRecentSoilTest;
        }

        /// <summary>
        /// Gets the most recent SoilTest for a given field area
        /// </summary>
        public ISoilTest IMostRecentCompleteSoilTestForFieldAreaAtDate(Guid soilTestFieldAreaID, DateTime reportDate)
        {
            return FieldManager.MostRecentCompleteSoilTestForFieldAreaAtDate(this, soilTestFieldAreaID, reportDate);
        }

        /// <summary>
        /// Gets the most recent complete SoilTest for a given sample name
        /// </summary>
        public ISoilTest IMostRecentCompleteSoilTestForSampleNameAtDate(Guid soilTestSampleNameID, DateTime reportDate)
        {
            return FieldManager.MostRecentCompleteSoilTestForSampleNameAtDate(this, soilTestSampleNameID, reportDate);
        }

        /// <summary>
        /// Returns the soil test name(s) associated with soiltest with the given fieldareaid
        /// </summary>
        /// <param name="soilTestFieldAreaID">The soil test field area to find the soil test sample id for</param>
        public SoilTestSampleIDInfo ISoilTestSampleName(Guid soilTestFieldAreaID)
        {
            // Delegated; the returned SoilTestSampleIDInfo is built by FieldManager from this
            // field and the field area id.
            return FieldManager.SoilTestSampleName(this, soilTestFieldAreaID);
        }

        /// <summary>
        /// Returns a dictionary of fieldareanames, soiltestlist where the key is the field area name
        /// </summary>
        public Dictionary<string, List<ISoilTest>> ISoilTestByFieldArea()
        {
            return FieldManager.SoilTestByFieldArea(this);
        }

        /// <summary>
        /// Returns a list of interface soiltests given a field areaid
        /// </summary>
        public List<ISoilTest> ISoilTestsForFieldArea(Guid soilTestFieldAreaID)
        {
            return FieldManager.SoilTestsForFieldArea(this, soilTestFieldAreaID);
        }

        /// <summary>
        /// returns a list of interface SoilTests given a sample name
        /// </summary>
        public List<ISoilTest> ISoilTestsForSampleName(Guid soilTestSampleNameID)
        {
            // Cast exposes FieldManager's concrete soil tests through the interface.
            return FieldManager.SoilTestsForSampleName(this, soilTestSampleNameID).Cast<ISoilTest>().ToList();
        }

        /// <summary>
        /// Gets the nitrogen value for a given N year given a list of soil tests
        /// </summary>
        public string IGetNForFieldAreaAndYear(List<ISoilTest> allSoilTestsForFieldArea, int nYear)
        {
            // The soil test list comes from the caller, so FieldManager works on that list
            // together with nYear.
            return FieldManager.GetNForFieldAreaAndYear(this, allSoilTestsForFieldArea, nYear);
        }

        /// <summary>
        /// Returns a string representation of the crops for a field in a particular year. This can be multiple crops.
        /// </summary>
        public string ICropDescriptionForYear(int cropYear)
        {
            return FieldManager.CropDescriptionForYear(this, cropYear);
        }

        /// <summary>
        /// Returns the tissue test sample ID for a particular tissue test field area
        /// </summary>
        /// <param name="tissueTestFieldAreaID">The field area ID of the tissue test to retrieve</param>
        public TissueTestSampleIDInfo ITissueTestSampleName(Guid tissueTestFieldAreaID)
        {
            // Delegated to FieldManager, which uses this field and the tissue test field area id.
            return FieldManager.TissueTestSampleName(this, tissueTestFieldAreaID);
        }

        /// <summary>
        /// Returns all sprayworkorders for the current field
        /// </summary>
        /// <returns>List of IFieldWorkOrder with the data in it</returns>
        public List<IFieldWorkOrder> ISprayWorkOrders()
        {
            // Cast exposes FieldManager's concrete work orders through the interface.
            return FieldManager.SprayWorkOrders(this).Cast<IFieldWorkOrder>().ToList();
        }

        /// <summary>
        /// Returns all the Mapping Jobs for the field and the season([combined crop year or Fall Year]/[combined crop year or Spring Year])
        /// </summary>
        public List<IFieldWorkOrder> MappingJobs(ICompany company, string season)
        {
            // FieldManager's results are used only for their ids. Each work order is then loaded
            // again from the database by FieldWorkOrderID, so the caller gets fresh objects at the
            // cost of one extra load per job.
            List<FieldWorkOrder> fwos = FieldManager.MappingJobs(this, company, season);

            List<IFieldWorkOrder> result = new List<IFieldWorkOrder>();
            foreach (FieldWorkOrder fwo in fwos)
            {
                IFieldWorkOrder ifwo = new FieldWorkOrder(this.DBInfo, fwo.FieldWorkOrderID);
                result.Add(ifwo);
            }

            return result;
        }

        /// <summary>
        /// Adds a new mapping job for the company on the field
        /// </summary>
        public IFieldWorkOrder AddMappingJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            // A null season returns null and creates nothing; an empty string is still accepted
            // and saved. company and farmContact are dereferenced, so they must not be null.
            if (season == null)
            {
                return null;
            }

            FieldWorkOrder fwo = new FieldWorkOrder(this.DBInfo);
            fwo.FieldID = FieldID;
            fwo.FarmContactID = farmContact.FarmContactID;
            // The flag set here is what marks the new work order as a mapping job; the Swat Maps
            // and ground truth methods below differ mainly in which flag they set.
            fwo.IsMappingWorkOrder = true;
            fwo.Season = season;
            fwo.CompanyID = company.CompanyID;

            // Saved before returning, so the caller receives an order that already has a database
            // row.
            fwo.Save();

            return fwo;
        }

        /// <summary>
        /// Returns all the Farm Maps Jobs for the field and the season ([Combined CropYear or FallYear]/[Combined CropYear or SpringYear])
        /// </summary>
        public List<IFieldWorkOrder> SwatMapsJobs(ICompany company, string season)
        {
            // Loads a concrete Company from this field's database by the interface's CompanyID
            // before handing it to FieldManager.
            Company c = new Company(this.DBInfo, company.CompanyID);

            // As in MappingJobs, each result is reloaded by id below before it is returned.
            List<FieldWorkOrder> fwos = FieldManager.SwatMapsJobs(this, c, season);

            List<IFieldWorkOrder> result = new List<IFieldWorkOrder>();
            foreach (FieldWorkOrder fwo in fwos)
            {
                IFieldWorkOrder i = new FieldWorkOrder(this.DBInfo, fwo.FieldWorkOrderID);
                result.Add(i);
            }

            return result;
        }

        /// <summary>
        /// Adds a new Swat Map Job for the company on the field
        /// </summary>
        public IFieldWorkOrder AddSwatMapsJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            // Same steps as AddMappingJob, but the new order is flagged with IsSwatMapsWorkOrder.
            if (season == null)
            {
                return null;
            }

            FieldWorkOrder fwo = new FieldWorkOrder(this.DBInfo);
            fwo.FieldID = FieldID;
            fwo.FarmContactID = farmContact.FarmContactID;
            fwo.IsSwatMapsWorkOrder = true;
            fwo.Season = season;
            fwo.CompanyID = company.CompanyID;

            fwo.Save();

            return fwo;
        }

        /// <summary>
        /// Returns all the Ground Truthing Jobs for the field and the season ([Combined CropYear or FallYear]/[Combined CropYear or SpringYear])
        /// </summary>
        public List<IFieldWorkOrder> GroundTruthJobs(ICompany company, string season)
        {
            // Loads a concrete Company from this field's database by CompanyID, the same way
            // SwatMapsJobs does.
            Company c = new Company(this.DBInfo, company.CompanyID);

            List<FieldWorkOrder> fwos = FieldManager.GroundTruthJobs(this, c, season);

            List<IFieldWorkOrder> result = new List<IFieldWorkOrder>();
            foreach (FieldWorkOrder fwo in fwos)
            {
                IFieldWorkOrder i = new FieldWorkOrder(this.DBInfo, fwo.FieldWorkOrderID);
                result.Add(i);
            }

            return result;
        }

        /// <summary>
        /// Adds a new Ground Truth Job for the company on the field
        /// </summary>
        public IFieldWorkOrder AddGroundTruthJob(ICompany company, IFarmContact farmContact, string season, bool approvedByConsultant, Guid sourceScreen)
        {
            // Same steps as AddMappingJob, and the order also records approvedByConsultant.
            if (season == null)
            {
                return null;
            }

            FieldWorkOrder fwo = new FieldWorkOrder(this.DBInfo);
            fwo.FieldID = FieldID;
            fwo.FarmContactID = farmContact.FarmContactID;
            fwo.IsGroundTruthWorkOrder = true;
            fwo.Season = season;
            fwo.CompanyID = company.CompanyID;
            fwo.ApprovedByConsultant = approvedByConsultant;

            fwo.Save();

            return fwo;
        }

        /// <summary>
        /// Returns all the Soil Sampling Jobs for the Field in the selected season
        /// </summary>
        public List<IFieldWorkOrder> SoilSamplingJobs(ICompany company, string season)
        {
            // Returns FieldManager's list as it is, without the per-item reload done by
            // MappingJobs and the other job queries.
            return FieldManager.SoilSamplingJobs(this, company, season);
        }

        public ICompanyFarmRxOperationFieldDetail GetCompanyFarmRxOperationFieldDetail(ICompany company, Guid companyFarmRxOperationID)
        {
            // Delegated to the CompanyFarmRxOperationFieldDetail manager, which receives this
            // field, the company and the operation id.
            return CompanyFarmRxOperationFieldDetail_Manager.GetCompanyFarmRxOperationFieldDetail(this, company, companyFarmRxOperationID);
        }

        /// <summary>
        /// Adds a Soil Sampling Job for the Current Company and the selected season
        /// </summary>
        public IFieldWorkOrder AddSoilSamplingJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            // Creation, flags and saving for soil sampling jobs are left entirely to FieldManager.
            return FieldManager.AddSoilSamplingJob(this, company, farmContact, season, sourceScreen);
        }

        /// <summary>
        /// Adds a Reporting Job for the current company and the selected season
        /// </summary>
        public IFieldWorkOrder AddReportingJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen, string reportType, Guid workOrderSubTypeID1)
        {
            // Delegated to FieldManager, which receives the report type and workOrderSubTypeID1
            // together with the season.
            return FieldManager.AddReportingJob(this, company, farmContact, season, sourceScreen, reportType, workOrderSubTypeID1);
        }

        /// <summary>
        /// Returns VR Defaults for the current field
        /// </summary>
        public IFieldVRDefault IFieldVRDefault()
        {
            // Delegated to FieldManager, which builds the VR defaults for this field.
            return FieldManager.FieldVRDefault(this);
        }

        public List<IFileSyncTopic> IFileSyncTopicsForCompany(IFarm farm, ICompany company)
        {
            // Cast exposes FieldManager's concrete topics through the interface.
            return FieldManager.FileSyncTopicsForCompany(this, farm, company).Cast<IFileSyncTopic>().ToList();
        }
        #endregion Functions

        #region Database

        public override Guid RowID() { return FieldID; }

        /// <summary>
        /// Sets the table and object names that BaseRow works with. Both constructors call it
        /// first.
        /// </summary>
        private void init()
        {
            TableName = "fields";
            ObjectName = "field";
        }

        /// <summary>
        /// Reads the row again using the current FieldID. If the row is gone, Load clears the
        /// object, so FieldID becomes Guid.Empty and any later Reload returns false without
        /// querying.
        /// </summary>
        public bool Reload()
        {
            return Load(this.FieldID);
        }

        /// <summary>
        /// Returns true only when a row with this id was found and copied in; in every other case
        /// the object is cleared.
        /// </summary>
        public bool Load(Guid FieldIDToLoad)
        {
            bool retval = false;
            // An empty id skips the query entirely and falls through to Clear.
            if (FieldIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fields WHERE fieldid=@fieldid";
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", FieldIDToLoad);

                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first row is used; fieldid is expected to match a
                                // single row.
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    DataRow dr1 = dt.Rows[0];
                                    retval = LoadFromDataRow(dr1);
                                }
                            }
                        }

                        cnn.Close();
                    }
                }
            }

            // Clearing on failure keeps values from an earlier load from lingering, and it also
            // sets ExistsInDatabase to false.
            if (retval != true)
            {
                Clear();
            }
            return retval;
        }

        /// <summary>
        /// Copies the columns by name with direct casts. fieldid must hold a Guid; acresnominal,
        /// testfield, soilsurveypolygonid and deleted must hold integers; acresgps must hold a real
        /// number. A null in any of those columns throws. Text columns use ToString, so a null
        /// there becomes "". Only latitude and longitude are checked for DBNull. The method always
        /// returns true and marks the object as existing.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            FieldID = (Guid)dr1["fieldid"];
            FieldName = dr1["fieldname"].ToString();
            LandLocation = dr1["landlocation"].ToString();
            AcresNominal = (long)dr1["acresnominal"];
            AcresGPS = (double)dr1["acresgps"];
            FileSyncDirectoryName = dr1["filesyncdirectoryname"].ToString();
            VRWarnings = dr1["vrwarnings"].ToString();
            long tempTF = (long)dr1["testfield"];
            TestField = (tempTF == 0) ? false : true;
            LandForms = dr1["landforms"].ToString();
            SoilSurveyPolygonID = (long)dr1["soilsurveypolygonid"];
            // Copies into the backing field so an empty stored unit stays empty; reading AcresUnit
            // still shows "acres".
            this.acresUnit = dr1["acresunit"].ToString();
            ShortFieldName = dr1["shortfieldname"].ToString();
            Latitude = (dr1["latitude"] is System.DBNull) ? 0.0 : (double)dr1["latitude"];
            Longitude = (dr1["longitude"] is System.DBNull) ? 0.0 : (double)dr1["longitude"];
            long temp = (long)dr1["deleted"];
            // The deleted column is copied as well, so a soft-deleted row still loads, with
            // Deleted set to true.
            Deleted = (temp == 0) ? false : true;
            ExistsInDatabase = true;
            return true;
        }

        /// <summary>
        /// Resets every column-backed value to its default and marks the object as not in the
        /// database. Deleted also goes back to false, which is why Delete sets it again afterwards.
        /// </summary>
        private void Clear()
        {
            FieldID = Guid.Empty;
            FieldName = "";
            LandLocation = "";
            AcresNominal = 0;
            AcresGPS = 0;
            FileSyncDirectoryName = "";
            VRWarnings = "";
            TestField = false;
            LandForms = "";
            SoilSurveyPolygonID = 0;
            this.acresUnit = "";
            ShortFieldName = String.Empty;
            Latitude = 0.0;
            Longitude = 0.0;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Writes the row through SaveObject(false), so no new revision is recorded. The Revision
        /// argument is not read here.
        /// </summary>
        public void Save(Revision revision)
        {
            //No new Revision
            SaveObject(false);
        }

        /// <summary>
        /// A missing id is replaced by a new Guid first, so even a brand-new field has its id
        /// before the existence check. The check runs a SELECT under its own lock and closes its
        /// connection, and only then does UpdateSaved or InsertNew take the lock again for the
        /// write. Every column is rewritten in either case, and the method returns true whenever no
        /// exception is thrown.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            if (FieldID == Guid.Empty)
            {
                FieldID = Guid.NewGuid();
            }

            bool existsindb = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldid FROM fields WHERE fieldid=@fieldid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);

                        using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                existsindb = true;
                            }
                        }
                    }
                    cnn.Close();
                }
            }

            if (existsindb)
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
        /// When AddRevision is true, NewRevision runs before the UPDATE. Every column is rewritten
        /// from the current properties, so values left at their Clear defaults overwrite what is
        /// stored.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = ""
                + "UPDATE fields SET "
                + "fieldname=@fieldname,"
                + "landlocation=@landlocation,"
                + "acresnominal=@acresnominal,"
                + "acresgps=@acresgps,"
                + "filesyncdirectoryname=@filesyncdirectoryname,"
                + "vrwarnings=@vrwarnings,"
                + "testfield=@testfield,"
                + "landforms=@landforms,"
                + "soilsurveypolygonid=@soilsurveypolygonid,"
                + "acresunit=@acresunit,"
                + "shortfieldname=@shortfieldname,"
                + "latitude=@latitude,"
                + "longitude=@longitude,"
                + "deleted=@deleted "
                + " WHERE FieldID=@fieldid;";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@fieldname", FieldName);
                        cmd.Parameters.AddWithValue("@landlocation", LandLocation);
                        cmd.Parameters.AddWithValue("@acresnominal", AcresNominal);
                        cmd.Parameters.AddWithValue("@acresgps", AcresGPS);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);
                        cmd.Parameters.AddWithValue("@vrwarnings", VRWarnings);
                        // Booleans are stored as 0 or 1 integers, matching the casts in
                        // LoadFromDataRow.
                        long tempTF = (this.TestField == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@testfield", tempTF);
                        cmd.Parameters.AddWithValue("@landforms", LandForms);
                        cmd.Parameters.AddWithValue("@soilsurveypolygonid", SoilSurveyPolygonID);
                        // Writes the raw backing value rather than AcresUnit, so the "acres"
                        // fallback is never stored.
                        cmd.Parameters.AddWithValue("@acresunit", this.acresUnit);
                        cmd.Parameters.AddWithValue("@shortfieldname", ShortFieldName);
                        cmd.Parameters.AddWithValue("@latitude", Latitude);
                        cmd.Parameters.AddWithValue("@longitude", Longitude);
                        long temp = (this.Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Set inside the lock after the write succeeds; if ExecuteNonQuery throws, the
                // flag and the event below are skipped.
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    // The event only goes out when DBInfo has an event source; listeners receive
                    // the id and the Update verb.
                    this.DBInfo.CREventSource.Field_Changed(this.FieldID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Inserts every column with FieldID as the key; SaveObject has already made sure FieldID
        /// is not empty. The revision, when requested, is recorded before the write, as in
        /// UpdateSaved.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = ""
                + "INSERT INTO fields ("
                + "fieldid,"
                + "deleted,"
                + "fieldname,"
                + "landlocation,"
                + "acresnominal,"
                + "acresgps,"
                + "filesyncdirectoryname,"
                + "vrwarnings,"
                + "testfield,"
                + "landforms,"
                + "soilsurveypolygonid,"
                + "acresunit,"
                + "shortfieldname,"
                + "latitude,"
                + "longitude"
                + ") VALUES ("
                + "@fieldid,"
                + "@deleted,"
                + "@fieldname,"
                + "@landlocation,"
                + "@acresnominal,"
                + "@acresgps,"
                + "@filesyncdirectoryname,"
                + "@vrwarnings,"
                + "@testfield,"
                + "@landforms,"
                + "@soilsurveypolygonid,"
                + "@acresunit,"
                + "@shortfieldname,"
                + "@latitude,"
                + "@longitude"
                + ");";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        long temp = (this.Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.Parameters.AddWithValue("@fieldname", FieldName);
                        cmd.Parameters.AddWithValue("@landlocation", LandLocation);
                        cmd.Parameters.AddWithValue("@acresnominal", AcresNominal);
                        cmd.Parameters.AddWithValue("@acresgps", AcresGPS);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);
                        cmd.Parameters.AddWithValue("@vrwarnings", VRWarnings);
                        long tempTF = (this.TestField == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@testfield", tempTF);
                        cmd.Parameters.AddWithValue("@landforms", LandForms);
                        cmd.Parameters.AddWithValue("@soilsurveypolygonid", SoilSurveyPolygonID);
                        cmd.Parameters.AddWithValue("@acresunit", this.acresUnit);
                        cmd.Parameters.AddWithValue("@shortfieldname", ShortFieldName);
                        cmd.Parameters.AddWithValue("@latitude", Latitude);
                        cmd.Parameters.AddWithValue("@longitude", Longitude);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    // Reports the new row with the Create verb, and only when an event source is
                    // set.
                    this.DBInfo.CREventSource.Field_Changed(this.FieldID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// The parameterless overload always records a deleted revision first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted = 1. The object is then cleared, so
        /// FieldID becomes Guid.Empty and ExistsInDatabase becomes false, while Deleted ends up
        /// true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            // The id is captured before Clear empties FieldID, because the Destroy event below
            // must carry the original id.
            Guid temptempid = FieldID;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Update fields set deleted = 1 WHERE fieldid=@fieldid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        // Bound from FieldID before Clear runs on the next lines, so the UPDATE
                        // targets the right row.
                        cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
                        cmd.ExecuteNonQuery();
                        Clear();
                    }
                    cnn.Close();
                }
            }
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.Field_Changed(temptempid, CREventTypeVerb.Destroy);
            }
            // Set after Clear, because Clear resets Deleted to false.
            Deleted = true;
        }

        #endregion Database

        /// <summary>
        /// Returns only FieldName, so list displays show the name and nothing else.
        /// </summary>
        public override string ToString()
        {
            return FieldName;
        }

        /// <summary>
        /// First collects the owner ids from rows that are not deleted and closes the connection.
        /// Only then does it load each owner separately through the FieldOwner constructor, so no
        /// connection stays open during those loads. When nothing matches, an empty list is
        /// returned.
        /// </summary>
        public List<FieldOwner> FieldOwners()
        {
            List<FieldOwner> retval = new List<FieldOwner>();
            List<Guid> fieldOwnerIDList = new List<Guid>();
            string sql = "SELECT * FROM fieldowners WHERE fieldid=@fieldid and deleted=0";
            using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                {
                    cmd.Parameters.AddWithValue("@fieldid", FieldID);
                    using (DataTable DT = new DataTable())
                    {
                        using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter DA = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DA.Fill(DT);
                            if ((DT != null) && (DT.Rows.Count > 0))
                            {
                                foreach (DataRow DR in DT.Rows)
                                {
                                    Guid fieldOwnerID = (Guid)DR["fieldownerid"];
                                    fieldOwnerIDList.Add(fieldOwnerID);
                                }
                            }
                        }
                    }
                }
                cnn.Close();
            }
            foreach (Guid id in fieldOwnerIDList)
            {
                FieldOwner newFieldOwner = new FieldOwner(DBInfo, id);
                retval.Add(newFieldOwner);
            }

            return retval;
        }

        /// <summary>
        /// Delegated to FieldManager with this field and the crop year.
        /// </summary>
        public string CropGroupForYear(int cropYear)
        {
            return FieldManager.CropGroupForYear(this, cropYear);
        }

        /// <summary>
        /// Delegated to FieldManager, which returns this field's regions through the interface.
        /// </summary>
        public List<IFieldRegion> FieldRegions()
        {
            return FieldManager.FieldRegions(this);
        }
    }
}
