/*
 * Extends the basic field properties with persistence, ordering and lookups for plantings, owners,
 * soil and tissue tests, work orders, regions and file sync topics. Most of these lookups mirror
 * an IFieldRepository method that has the same parameters plus a leading IField argument.
 */
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// IComparable&lt;IField&gt; lets lists of fields be sorted without a separate comparer. The
    /// ordering rule lives in the implementation.
    /// </summary>
    public interface IField : IFieldProperties, IComparable<IField>
    {
        string FileSyncDirectoryName { get; set; }
        bool ExistsInDatabase { get; set; }
        bool Deleted { get; set; }

        /// <summary>
        /// Save returns bool here, while several record interfaces in this folder return void from
        /// Save, so callers can branch on the outcome.
        /// </summary>
        bool Save();

        IFieldHydrology FieldHydrology();

        IFieldSoilProperties FieldSoilProperties();

        List<ICropPlanting> ICropPlantings();
        /// <summary>
        /// Takes the crop year as a plain int. ICropPlantings is the unfiltered form.
        /// </summary>
        List<ICropPlanting> ICropPlantingsForYear(int cropYear);

        List<IFieldOwner> IFieldOwners();

        List<string> IGetActiveFieldAreas();

        /// <summary>
        /// The upper year arrives as maxNYear. IFieldRepository.GetMaxSoilTestNYear returns an int
        /// of that kind, worked out from a report date and a set of field areas or sample names.
        /// </summary>
        List<int> IGetMostRecentThreeSoilTestNYears(int maxNYear);

        /// <summary>
        /// The return type is a nullable DateTime, so callers must handle the case where no date
        /// comes back. includeVRMR is passed through as given.
        /// </summary>
        DateTime? IMostRecentSoilTestDate(bool includeVRMR);

        ISoilTest IMostRecentSoilTestForFieldAreaAtDate(Guid soilTestFieldAreaID, DateTime reportDate);

        /// <summary>
        /// This overload takes the area's soil tests directly instead of an area ID. It suits a
        /// caller that already holds the list from ISoilTestsForFieldArea.
        /// </summary>
        ISoilTest IMostRecentSoilTestForFieldAreaAtDate(List<ISoilTest> fieldAreaSoilTests, DateTime reportDate);

        /// <summary>
        /// The Complete variants take the same Guid and report date parameters as the plain ones.
        /// Which tests count as complete is decided by the implementation.
        /// </summary>
        ISoilTest IMostRecentCompleteSoilTestForFieldAreaAtDate(Guid soilTestFieldAreaID, DateTime reportDate);

        ISoilTest IMostRecentSoilTestForSampleNameAtDate(Guid soilTestSampleNameID, DateTime reportDate);

        ISoilTest IMostRecentCompleteSoilTestForSampleNameAtDate(Guid soilTestSampleNameID, DateTime reportDate);

        SoilTestSampleIDInfo ISoilTestSampleName(Guid soilTestFieldAreaID);

        /// <summary>
        /// Groups soil tests under string keys. The single-area lookups around it are keyed by Guid
        /// instead.
        /// </summary>
        Dictionary<string, List<ISoilTest>> ISoilTestByFieldArea();

        List<ISoilTest> ISoilTestsForFieldArea(Guid soilTestFieldAreaID);

        List<ISoilTest> ISoilTestsForSampleName(Guid soilTestSampleNameID);

        /// <summary>
        /// Returns N as a string rather than a number, for one year picked out of the soil tests
        /// passed in.
        /// </summary>
        string IGetNForFieldAreaAndYear(List<ISoilTest> allSoilTestsForFieldArea, int nYear);

        string ICropDescriptionForYear(int cropYear);

        TissueTestSampleIDInfo ITissueTestSampleName(Guid tissueTestFieldAreaID);

        List<IFieldWorkOrder> ISprayWorkOrders();

        /// <summary>
        /// The job lookups filter by company and a season string. Each Add method pairs with one of
        /// these lookups and returns an IFieldWorkOrder.
        /// </summary>
        List<IFieldWorkOrder> MappingJobs(ICompany company, string season);

        IFieldWorkOrder AddMappingJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen);

        List<IFieldWorkOrder> SwatMapsJobs(ICompany company, string season);

        IFieldWorkOrder AddSwatMapsJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen);

        List<IFieldWorkOrder> GroundTruthJobs(ICompany company, string season);

        List<IFieldRegion> FieldRegions();

        /// <summary>
        /// Only the ground truth job also takes approvedByConsultant. Every Add job method here
        /// takes a sourceScreen Guid.
        /// </summary>
        IFieldWorkOrder AddGroundTruthJob(ICompany company, IFarmContact farmContact, string season, bool approvedByConsultant, Guid sourceScreen);

        List<IFieldWorkOrder> SoilSamplingJobs(ICompany company, string season);

        ICompanyFarmRxOperationFieldDetail GetCompanyFarmRxOperationFieldDetail(ICompany company, Guid companyFarmRxOperationID);

        IFieldWorkOrder AddSoilSamplingJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen);

        /// <summary>
        /// Reporting jobs are further keyed by reportType and workOrderSubTypeID1.
        /// IFieldRepository.ReportingJobs takes the same pair, but IField has no reporting lookup
        /// of its own.
        /// </summary>
        IFieldWorkOrder AddReportingJob(ICompany company, IFarmContact farmContact, string season, Guid sourceScreen, string reportType, Guid workOrderSubTypeID1);

        List<IFileSyncTopic> IFileSyncTopicsForCompany(IFarm farm, ICompany company);

        IFieldVRDefault IFieldVRDefault();

        string CropGroupForYear(int cropYear);
    }
}
