/*
 * Field data access behind the per-field lookups. Besides getting, creating and saving fields,
 * nearly every method takes an IField first and returns that field's plantings, owners, soil and
 * tissue test data, work orders, file sync topics or defaults. The soil test lookups come in
 * pairs, by field area ID or by sample name ID, and each has a Complete variant.
 * GetMaxSoilTestNYear returns an int of the kind that GetMostRecentThreeSoilTestNYears takes as
 * maxNYear.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IFieldRepository
    {
        IField GetByID(Guid id);
        IField CreateNew();
        bool Save(IField field);

        /// <summary>
        /// This GroundTruthJobs takes only the field. The overload further down also filters by
        /// company and season.
        /// </summary>
        List<IFieldWorkOrder> GroundTruthJobs(IField field);

        /// <summary>
        /// Fields whose QualeVex modelling is turned on.
        /// </summary>
        List<IField> GetFieldsWithQualeVexEnabled();

        IFieldHydrology FieldHydrology(IField field);

        IFieldSoilProperties FieldSoilProperties(IField field);

        List<IVariableRatePrescription> VariableRatePrescriptions_BeforeReportDate(IField field, DateTime reportDate);

        List<ICropPlanting> CropPlantings(IField field);
        List<ICropPlanting> CropPlantingsForYear(IField field, int cropYear);
        /// <summary>
        /// Plantings can be listed three ways: the field's full list, one crop year, or a DateRange
        /// from CropRecordsPCL.Helper.
        /// </summary>
        List<ICropPlanting> CropPlantingsForDateRange(IField field, DateRange dateRange);

        List<IFieldOwner> FieldOwners(IField field);

        List<string> GetActiveFieldAreas(IField field);

        /// <summary>
        /// The two overloads choose field areas either by name strings or by sample name Guids.
        /// Both also take reportDate and return the year as an int.
        /// </summary>
        int GetMaxSoilTestNYear(IField field, DateTime reportDate, List<string> soilTestFieldAreaNames);
        int GetMaxSoilTestNYear(IField field, DateTime reportDate, List<Guid> soilTestSampleNameIDs);

        List<int> GetMostRecentThreeSoilTestNYears(IField field, int maxNYear);

        DateTime? MostRecentSoilTestDate(IField field, bool includeVRMR);

        ISoilTest MostRecentSoilTestForFieldAreaAtDate(IField field, Guid soilTestFieldAreaID, DateTime reportDate);

        /// <summary>
        /// This overload is for callers that already hold the area's soil tests, such as the list
        /// SoilTestsForFieldArea returns.
        /// </summary>
        ISoilTest MostRecentSoilTestForFieldAreaAtDate(IField field, List<ISoilTest> fieldAreaSoilTests, DateTime reportDate);

        ISoilTest MostRecentCompleteSoilTestForFieldAreaAtDate(IField field, Guid soilTestFieldAreaID, DateTime reportDate);

        ISoilTest MostRecentSoilTestForSampleNameAtDate(IField field, Guid soilTestSampleNameID, DateTime reportDate);

        ISoilTest MostRecentCompleteSoilTestForSampleNameAtDate(IField field, Guid soilTestSampleNameID, DateTime reportDate);

        SoilTestSampleIDInfo SoilTestSampleName(IField field, Guid soilTestFieldAreaID);
        List<ISoilTest> SoilTestsForFieldArea(IField field, Guid soilTestFieldAreaID);

        List<ISoilTest> SoilTestsForSampleName(IField field, Guid soilTestSampleNameID);

        string GetNForFieldAreaAndYear(IField field, List<ISoilTest> allSoilTestsForFieldArea, int nYear);

        string CropDescriptionForYear(IField field, int cropYear);
        TissueTestSampleIDInfo TissueTestSampleName(IField field, Guid tissueTestFieldAreaID);

        List<IFieldWorkOrder> SprayWorkOrders(IField field);

        List<IFieldWorkOrder> MappingJobs(IField field, ICompany company, string season);

        IFieldWorkOrder AddMappingJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen);

        List<IFieldWorkOrder> SwatMapsJobs(IField field, ICompany company, string season);

        IFieldWorkOrder AddSwatMapsJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen);

        /// <summary>
        /// IField has no counterpart for this lookup. It returns a single work order for the field
        /// and company, with no season parameter.
        /// </summary>
        IFieldWorkOrder MostRecentCompleteSwatMapsJob(IField field, ICompany company);

        List<IFieldWorkOrder> GroundTruthJobs(IField field, ICompany company, string season);

        IFieldWorkOrder AddGroundTruthJob(IField field, ICompany company, IFarmContact farmContact, string season, bool approvedByConsultant, Guid sourceScreen);

        /// <summary>
        /// Lists reporting jobs by the same reportType and workOrderSubTypeID1 that AddReportingJob
        /// takes.
        /// </summary>
        List<IFieldWorkOrder> ReportingJobs(IField field, ICompany company, string season, string reportType, Guid workOrderSubTypeID1);

        List<IFieldWorkOrder> SoilSamplingJobs(IField field, ICompany company, string season);

        ICompanyFarmRxOperationFieldDetail GetCompanyFarmRxOperationFieldDetail(IField field, ICompany company, Guid companyFarmRxOperationID);

        IFieldWorkOrder AddSoilSamplingJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen);

        IFieldWorkOrder AddReportingJob(IField field, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen, string reportType, Guid workOrderSubTypeID1);
        List<IFileSyncTopic> FileSyncTopicsForCompany(IField field, IFarm farm, ICompany company);

        IFieldVRDefault FieldVRDefault(IField field);

        /// <summary>
        /// Returns stub pairs of sample name and field area. showEmptySampleNames controls whether
        /// empty sample names are listed.
        /// </summary>
        List<SoilTestSampleNameAndFieldArea_Stub> SoilTestSampleNamesAndFieldAreas(IField field, bool showEmptySampleNames);
    }
}
