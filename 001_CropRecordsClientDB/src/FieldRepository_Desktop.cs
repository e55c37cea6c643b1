using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using System.Data;

    [SRDISingletonAsInterfaces]
    public class FieldRepository_Desktop : IFieldRepository
    {
        private CRDataContext commonRepository;

        public CropRecordsClientDB_Standard.Database.SQLiteWrapper.ISRSQLiteTimingLogger _timingLogger;

        public FieldRepository_Desktop(CRDataContext dataContext)
        {
            commonRepository = dataContext;
            _timingLogger = CropRecordsClientDB_Standard.Database.SQLiteWrapper.SQLLiteTimingLoggerFactory.GetTimingLogger();
        }

        /// <summary>
        /// Gets a field by id
        /// </summary>
        /// <param name="id">The id of the field to get</param>
        /// <returns>The field</returns>
        public IField GetByID(Guid id)
        {
            // Construction with an id loads that field; CreateNew below gives an unsaved one.
            return new Field(commonRepository.UserDBInfo, id);
        }

        /// <summary>
        /// Creates a new field but doesn't save it
        /// </summary>
        /// <returns>The new unsaved field</returns>
        public IField CreateNew()
        {
            return new Field(commonRepository.UserDBInfo);
        }

        /// <summary>
        /// Saves the field
        /// </summary>
        /// <param name="field">The field to save</param>
        public bool Save(IField field)
        {
            return field.Save();
        }

        /// <summary>
        /// Gets the ground truthing jobs for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The ground truthing jobs</returns>
        public List<IFieldWorkOrder> GroundTruthJobs(IField field)
        {
            // The field is cast to the concrete Field; any other IField implementation gives null
            // here.
            var srField = field as Field;
            var oldClientList = FieldManager.GroundTruthJobs(srField);
            List<IFieldWorkOrder> ret = new List<IFieldWorkOrder>();
            foreach (var oldClient in oldClientList)
            {
                // Each old-style work order is reloaded by its id as a FieldWorkOrder so the
                // caller receives the interface type.
                var newField = new FieldWorkOrder(srField.DBInfo, oldClient.FieldWorkOrderID);
                ret.Add(newField);
            }    
            return ret;
        }

        public List<IField> GetFieldsWithQualeVexEnabled()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the field hydrology information
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The hydrology</returns>
        public IFieldHydrology FieldHydrology(IField field)
        {
            return field.FieldHydrology();
        }
        /// <summary>
        /// Gets the field soil properties information
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The soil properties</returns>
        public IFieldSoilProperties FieldSoilProperties(IField field)
        {
            return field.FieldSoilProperties();
        }

        /// <summary>
        /// Gets the variable rate prescriptions for this field that are before the given ReportDate
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="reportDate">The date that the report was generated</param>
        /// <returns>The variable rate prescriptions, most recent first</returns>
        public List<IVariableRatePrescription> VariableRatePrescriptions_BeforeReportDate(IField field, DateTime reportDate)
        {
            List<VariableRatePrescription> ret = new List<VariableRatePrescription>();

            // An unsaved field has an empty id and cannot have prescriptions, so the query is
            // skipped and an empty list is returned.
            if (field.FieldID != Guid.Empty)
            {

                string SQL = "SELECT variablerateprescriptionid " +
                    "FROM variablerateprescriptions " +
                    "WHERE fieldid=@fieldid and deleted = 0 and prescriptiondate<@reportdatetime " +
                    "ORDER BY prescriptiondate Desc";

                using (SQLiteConnection c = new SQLiteConnection(commonRepository.UserDBInfo.ConnectionString))
                {
                    c.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, c))
                    {
                        cmd.Parameters.AddWithValue("@fieldid", field.FieldID);
                        // Prescription dates are compared as UTC ticks, so the report date is
                        // converted to UTC first; passing a local DateTime unconverted would shift
                        // the cutoff by the local offset.
                        cmd.Parameters.AddWithValue("@reportdatetime", reportDate.ToUniversalTime().Ticks);
                        using (DataTable vrttable = new DataTable())
                        {
                            using (var adapter = new SQLiteDataAdapter(cmd))
                            {
                                adapter.Fill(vrttable);
                                if (vrttable != null && vrttable.Rows.Count > 0)
                                {
                                    foreach (DataRow t in vrttable.Rows)
                                    {
                                        // Each id is read back as text and parsed into a Guid;
                                        // every prescription is then loaded by its own
                                        // constructor, so this costs one extra load per row.
                                        Guid vrtid = new Guid(t["variablerateprescriptionid"].ToString());
                                        VariableRatePrescription vr = new VariableRatePrescription(commonRepository.UserDBInfo, vrtid);
                                        ret.Add(vr);
                                    }
                                }
                            }
                        }
                    }
                    c.Close();
                }
            }

            // The list is built as concrete VariableRatePrescription and only widened to the
            // interface type here; ordering from the query (newest prescription first) is kept by
            // the cast.
            return ret.Cast<IVariableRatePrescription>().ToList();
        }
        /// <summary>
        /// Gets the crop plantings for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The crop plantings</returns>
        public List<ICropPlanting> CropPlantings(IField field)
        {
            return field.ICropPlantings();
        }

        /// <summary>
        /// Gets the crop plantings for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="cropYear">The year to be queried</param>
        /// <returns>The crop plantings</returns>
        public List<ICropPlanting> CropPlantingsForYear(IField field, int cropYear)
        {
            return field.ICropPlantingsForYear(cropYear);
        }

        /// <summary>
        /// Gets the crop plantings for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The crop plantings</returns>
        public List<ICropPlanting> CropPlantingsForDateRange(IField field, DateRange dateRange)
        {

            // Only plantings that lie wholly inside the range are returned; one that starts before
            // the range or ends after it is left out. Both ends are inclusive and compared as
            // dates only.
            return field.ICropPlantings().Where(t => t.StartDate >= dateRange.StartDate.ToDateOnly() && t.EndDate <= dateRange.EndDate.ToDateOnly()).ToList();
        }

        /// <summary>
        /// Gets the field owners
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The field owners</returns>
        public List<IFieldOwner> FieldOwners(IField field)
        {
            return field.IFieldOwners();
        }

        /// <summary>
        /// Returns a list of the Active Field Areas for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The field areas</returns>
        public List<string> GetActiveFieldAreas(IField field)
        {
            return field.IGetActiveFieldAreas();
        }

        /// <summary>
        /// Finds the max N-Year for all given soil tests
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="reportDate">The date to base the report off of</param>
        /// <returns>The maximum N-Year</returns>
        public int GetMaxSoilTestNYear(IField field, DateTime reportDate, List<string> soilTestFieldAreaNames)
        {
            // Starts at 0, so an empty list of area names, or areas with no usable test, give 0.
            int nYear = 0;
            foreach (var name in soilTestFieldAreaNames)
            {
                var n = FieldRepository_Desktop.GetMaxNYearForFieldArea(name, reportDate, field);
                // Keeps the largest N-Year across all areas; for areas giving 2019, 0 and 2021 the
                // result is 2021.
                if (n > nYear) nYear = n;
            }

            return nYear;
        }

        private static int GetMaxNYearForFieldArea(string SoilTestFieldAreaName, DateTime ReportDate, IField field)
        {
            var nYear = 0;
            var mostRecentSoilTestForFieldArea = FieldManager.GetMainSoilTest(field as Field, SoilTestFieldAreaName, ReportDate);
            // No soil test at or before the report date counts as N-Year 0.
            if (mostRecentSoilTestForFieldArea == null) return 0;

            // A test object that was never written to the database also counts as N-Year 0.
            if (!mostRecentSoilTestForFieldArea.ExistsInDatabase)
            {
                // There is nothing in the database here so we need to return 0
                return 0;
            }

            // UseForNYear is stored as text; anything that is not a whole number, such as blank,
            // falls back to 0.
            if (!int.TryParse(mostRecentSoilTestForFieldArea.UseForNYear, out nYear))
            {
                nYear = 0;
            }

            return nYear;
        }
        public int GetMaxSoilTestNYear(IField field, DateTime reportDate, List<Guid> soilTestSampleNameIDs)
        {
            int nYear = 0;
            foreach (var nameID in soilTestSampleNameIDs)
            {
                var n = FieldRepository_Desktop.GetMaxNYearForSampleName(nameID, reportDate, field);
                if (n > nYear) nYear = n;
            }

            return nYear;
        }

        private static int GetMaxNYearForSampleName(Guid soilTestSampleNameID, DateTime reportDate, IField field)
        {
            int nYear = 0;
            var mostRecentSoilTestForSampleName = FieldManager.MostRecentSoilTestForSampleNameAtDate(field as Field, soilTestSampleNameID, reportDate);
            if (mostRecentSoilTestForSampleName == null) return nYear;

            // When the test is not in the database the parse is skipped and nYear keeps its
            // starting value of 0, so both paths end at 0.
            if (mostRecentSoilTestForSampleName.ExistsInDatabase && !int.TryParse(mostRecentSoilTestForSampleName.UseForNYear, out nYear))
            {
                nYear = 0;
            }

            return nYear;
        }

        /// <summary>
        /// Creates a list of the N-Years to show
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="maxNYear">The NYear to base list on</param>
        /// <returns>Three or more years</returns>
        public List<int> GetMostRecentThreeSoilTestNYears(IField field, int maxNYear)
        {
            return field.IGetMostRecentThreeSoilTestNYears(maxNYear);
        }

        /// <summary>
        /// Gets the most recent soil test date for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="includeVRMR">Whether to include VRMR tests</param>
        /// <returns>The most recent soil test date</returns>
        public DateTime? MostRecentSoilTestDate(IField field, bool includeVRMR)
        {
            return field.IMostRecentSoilTestDate(includeVRMR);
        }

        /// <summary>
        /// Gets the most recent soil test for this field/field area combination
        /// at the given ReportDate
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="soilTestFieldAreaID">The field area to be queried</param>
        /// <param name="reportDate">The date at or before which to get the soil test </param>
        /// <returns>The soil test or null if there isn't one</returns>
        public ISoilTest MostRecentSoilTestForFieldAreaAtDate(IField field, Guid soilTestFieldAreaID, DateTime reportDate)
        {
            return field.IMostRecentSoilTestForFieldAreaAtDate(soilTestFieldAreaID, reportDate);
        }

        public ISoilTest MostRecentSoilTestForFieldAreaAtDate(IField field, List<ISoilTest> fieldAreaSoilTests, DateTime reportDate)
        {
            return field.IMostRecentSoilTestForFieldAreaAtDate(fieldAreaSoilTests, reportDate);
        }

        public ISoilTest MostRecentCompleteSoilTestForFieldAreaAtDate(IField field, Guid soilTestFieldAreaID, DateTime reportDate)
        {
            return field.IMostRecentCompleteSoilTestForFieldAreaAtDate(soilTestFieldAreaID, reportDate);
        }
        /// <summary>
        /// Gets the most recent soil test for the sample name at the given report date
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="soilTestSampleNameID">The sample name to be queried</param>
        /// <param name="reportDate">The date at or before the report was run</param>
        /// <returns></returns>
        public ISoilTest MostRecentSoilTestForSampleNameAtDate(IField field, Guid soilTestSampleNameID, DateTime reportDate)
        {
            return field.IMostRecentSoilTestForSampleNameAtDate(soilTestSampleNameID, reportDate);
        }

        /// <summary>
        /// Gets the most recent and complete soil test for the sample name at the given report date
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="soilTestSampleNameID">The sample name to be queried</param>
        /// <param name="reportDate">The date at or before the report was run</param>
        /// <returns></returns>
        public ISoilTest MostRecentCompleteSoilTestForSampleNameAtDate(IField field, Guid soilTestSampleNameID, DateTime reportDate)
        {
            return field.IMostRecentCompleteSoilTestForSampleNameAtDate(soilTestSampleNameID, reportDate);
        }

        /// <summary>
        /// Gets the soil test sample name for this field/field area combination
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="soilTestFieldAreaID">The field area to be queried</param>
        /// <returns>The soil test sample name</returns>
        public CropRecordsPCL.Models.SoilTestSampleIDInfo SoilTestSampleName(IField field, Guid soilTestFieldAreaID)
        {
            return field.ISoilTestSampleName(soilTestFieldAreaID);
        }

        /// <summary>
        /// Gets the list of soil tests for a given field/field area combination
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="soilTestFieldAreaID">The field area to be queried</param>
        /// <returns>The soil tests</returns>
        public List<ISoilTest> SoilTestsForFieldArea(IField field, Guid soilTestFieldAreaID)
        {
            return field.ISoilTestsForFieldArea(soilTestFieldAreaID);
        }

        public List<ISoilTest> SoilTestsForSampleName(IField field, Guid soilTestSampleNameID)
        {
            return field.ISoilTestsForSampleName(soilTestSampleNameID);
        }
        /// <summary>
        /// Gets the N for a given field area and year
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="allSoilTestsForFieldArea">The soil tests</param>
        /// <param name="nYear">The year to search for</param>
        /// <returns>The N amount</returns>
        public string GetNForFieldAreaAndYear(IField field, List<ISoilTest> allSoilTestsForFieldArea, int nYear)
        {
            return field.IGetNForFieldAreaAndYear(allSoilTestsForFieldArea, nYear);
        }

        /// <summary>
        /// Gets the crop planting description for this field and year
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="cropYear">The year to search for</param>
        /// <returns>The crop that was planted</returns>
        public string CropDescriptionForYear(IField field, int cropYear)
        {
            return field.ICropDescriptionForYear(cropYear);
        }

        /// <summary>
        /// Gets the tissue test sample name for this field/field area combination
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="tissueTestFieldAreaID">The field area to be queried</param>
        /// <returns>The tissue test sample name and companyid</returns>
        public CropRecordsPCL.Models.TissueTestSampleIDInfo TissueTestSampleName(IField field, Guid tissueTestFieldAreaID)
        {
            return field.ITissueTestSampleName(tissueTestFieldAreaID);
        }
        /// <summary>
        /// Gets the spray work orders for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The spray values</returns>
        public List<IFieldWorkOrder> SprayWorkOrders(IField field)
        {
            return field.ISprayWorkOrders();
        }

        /// <summary>
        /// Gets the mapping jobs
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="company">The company that has mapping jobs</param>
        /// <param name="season">The season</param>
        /// <returns>The mapping jobs</returns>
        public List<IFieldWorkOrder> MappingJobs(IField field, ICompany company, string season)
        {
            return field.MappingJobs(company, season);
        }

        public IFieldWorkOrder AddMappingJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            return field.AddMappingJob(company, farmContact, season, sourceScreen);
        }
        /// <summary>
        /// Gets the swat maps jobs
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <param name="company">The company that has swat maps jobs</param>
        /// <param name="season">The season</param>
        /// <returns>The swat maps jobs</returns>
        public List<IFieldWorkOrder> SwatMapsJobs(IField field, ICompany company, string season)
        {
            return field.SwatMapsJobs(company, season);
        }

        public IFieldWorkOrder AddSwatMapsJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            return field.AddSwatMapsJob(company, farmContact, season, sourceScreen);
        }

        public IFieldWorkOrder MostRecentCompleteSwatMapsJob(IField field, ICompany company)
        {
            string SQL = "SELECT * FROM fieldworkorders FWO  " +
                                        "INNER JOIN fieldoperations FO ON FO.fieldworkorderid = FWO.fieldworkorderid " +
                                        "WHERE FWO.fieldid = @fieldid AND FWO.deleted = 0 AND FWO.isswatmapsworkorder = 1 AND FWO.completed = 1 AND (companyid = @companyid OR companyid = @emptyguid) " +
                                        "ORDER BY FO.endtimestamp DESC LIMIT 1;";
            // Queries that go through the timing adapter take the shared DatabaseLocker lock so
            // that they do not run at the same time as other locked database work in this process.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection c = new SQLiteConnection(commonRepository.UserDBInfo.ConnectionString))
                {
                    c.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, c))
                    {
                        cmd.Parameters.AddWithValue("@fieldid", field.FieldID);
                        cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                        cmd.Parameters.AddWithValue("@emptyguid", Guid.Empty);
                        using (DataTable table = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, _timingLogger))
                            {
                                adapter.Fill(table);
                                // Returns null rather than an empty order when no completed job
                                // matches; callers must check for it.
                                if (table.Rows.Count == 0) return null;
                                var row = table.Rows[0];
                                FieldWorkOrder workOrder = new FieldWorkOrder(commonRepository.UserDBInfo);
                                // The row holds columns from both joined tables; LoadFromDataRow
                                // reads the work order from that combined row.
                                workOrder.LoadFromDataRow(row);
                                return workOrder;
                            }
                        }
                    }
                }
            }
        }

        public List<IFieldWorkOrder> GroundTruthJobs(IField field, ICompany company, string season)
        {
            return field.GroundTruthJobs(company, season);
        }

        public IFieldWorkOrder AddGroundTruthJob(IField field, ICompany company, IFarmContact farmContact, string season, bool approvedByConsultant, Guid sourceScreen)
        {
            return field.AddGroundTruthJob(company, farmContact, season, approvedByConsultant, sourceScreen);
        }

        public List<IFieldWorkOrder> ReportingJobs(IField field, ICompany company, string season, string reportType, Guid workOrderSubTypeID1)
        {
            List<IFieldWorkOrder> ret = new List<IFieldWorkOrder>();

            // Reporting jobs are matched on season, report type and subtype id together, plus the
            // same company-or-shared rule, newest work order date first.
            string SQL = "SELECT * FROM fieldworkorders WHERE fieldworkorders.fieldid=@fieldid and fieldworkorders.deleted=0 and fieldworkorders.isreportingworkorder=1 and season=@season and workordersubtype=@workordersubtype and workordersubtypeid1=@workordersubtypeid1 and (companyid=@companyid or companyid=@emptyguid) ORDER BY workorderdate DESC;";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection c = new SQLiteConnection(commonRepository.UserDBInfo.ConnectionString))
                {
                    c.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, c))
                    {
                        cmd.Parameters.AddWithValue("@fieldid", field.FieldID);
                        cmd.Parameters.AddWithValue("@season", season);
                        cmd.Parameters.AddWithValue("@workordersubtype", reportType);
                        cmd.Parameters.AddWithValue("@workordersubtypeid1", workOrderSubTypeID1);
                        cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                        cmd.Parameters.AddWithValue("@emptyguid", Guid.Empty);
                        using (DataTable table = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(cmd, _timingLogger))
                            {
                                adapter.Fill(table);
                                if (table != null && table.Rows.Count > 0)
                                {
                                    foreach (DataRow t in table.Rows)
                                    {
                                        FieldWorkOrder workOrder = new FieldWorkOrder(commonRepository.UserDBInfo);
                                        workOrder.LoadFromDataRow(t);
                                        ret.Add(workOrder);
                                    }
                                }
                            }
                        }

                        // The connection is also closed when the using block ends; the explicit
                        // close only releases it a little sooner.
                        c.Close();
                    }
                }
            }
            return ret;
        }

        public List<IFieldWorkOrder> SoilSamplingJobs(IField field, ICompany company, string season)
        {
            return field.SoilSamplingJobs(company, season);
        }

        public ICompanyFarmRxOperationFieldDetail GetCompanyFarmRxOperationFieldDetail(IField field, ICompany company, Guid companyFarmRxOperationID)
        {
            return field.GetCompanyFarmRxOperationFieldDetail(company, companyFarmRxOperationID);
        }

        public IFieldWorkOrder AddSoilSamplingJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen)
        {
            return field.AddSoilSamplingJob(company, farmContact, season, sourceScreen);
        }

        public IFieldWorkOrder AddReportingJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen, string reportType, Guid workOrderSubTypeID1)
        {
            return field.AddReportingJob(company, farmContact, season, sourceScreen, reportType, workOrderSubTypeID1);
        }

        public List<IFileSyncTopic> FileSyncTopicsForCompany(IField field, IFarm farm, ICompany company)
        {
            return field.IFileSyncTopicsForCompany(farm, company);
        }

        /// <summary>
        /// Returns the Defaults for this field
        /// </summary>
        /// <param name="field">The field to be queried</param>
        /// <returns>The Variable Rate Default</returns>
        public IFieldVRDefault FieldVRDefault(IField field)
        {
            return field.IFieldVRDefault();
        }

        public List<SoilTestSampleNameAndFieldArea_Stub> SoilTestSampleNamesAndFieldAreas(IField field, bool showEmptySampleNames)
        {
            throw new NotSupportedException();
        }
    }
}
