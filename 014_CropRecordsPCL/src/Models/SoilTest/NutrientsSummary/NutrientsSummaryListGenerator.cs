using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.NutrientsSummary
{
    /// <summary>
    /// Registered as a singleton, so the class keeps no per-call state beyond the two injected
    /// dependencies.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class NutrientsSummaryListGenerator : INutrientsSummaryListGenerator
    {
        private IFieldRepository _fieldRepository;

        private ISoilTest_Manager _soilTestManager;

        public NutrientsSummaryListGenerator(IFieldRepository fieldRepository, ISoilTest_Manager soilTestManager)
        {
            _fieldRepository = fieldRepository;
            _soilTestManager = soilTestManager;        
        }


        /// <summary>
        /// Gets the most recent nutrient summary for a cropland field area.
        /// Filters all soil tests by field area and delegates per-sample-name aggregation
        /// to GetMostRecentNutrients_ForNYear_SubSoilCompatibility.
        /// </summary>
        /// <param name="field">The field the soil test belongs to.</param>
        /// <param name="reportDate">The date of the report to look for soil tests.</param>
        /// <param name="soilTestFieldAreaID">The ID of the soil test field area.</param>
        /// <param name="nYear">Optional filter to select a specific UseForNYear value. If empty, all soil tests will be used.</param>
        /// <returns>Returns the nutrient summary for the soil test in the field area.</returns>
        public NutrientsSummaryList GetMostRecentNutrientsForFieldArea_SubSoilCompatibility(IField field, DateTime reportDate, Guid soilTestFieldAreaID, string nYear)
        {


            // Step 1: get every soiltest in the field area (no nYear filter at this level)
            var soilTestsForFieldArea = _fieldRepository.SoilTestsForFieldArea(field, soilTestFieldAreaID);

            // Step 2: group by sample name, then apply nYear + sub-soil filtering per sample name
            var sampleNameGroups = _soilTestManager.GroupSoilTestsBySampleName(soilTestsForFieldArea);

            // One summary per sample name is added, even when its filtered tests leave it empty,
            // so empty summaries take part in the average.
            List<NutrientsSummaryList> sampleNameNutrients = new List<NutrientsSummaryList>();

            foreach (var sampleNameGroup in sampleNameGroups)
            {
                NutrientsSummaryList sampleNameSummary = GetMostRecentNutrients_ForNYear_SubSoilCompatibility(
                    sampleNameGroup.Value.ToList(), reportDate, nYear);
                sampleNameNutrients.Add(sampleNameSummary);
            }

            // With no sample names the averager is skipped and an empty summary is returned.
            if (!sampleNameNutrients.Any())
            {
                return new NutrientsSummaryList();
            }
            else
            {
                // The averager's result keeps the non-string fields of the first sample name
                // summary, including its ReportDate.
                return NutrientSummaryListAverager.GetAverageOfNutrientSummaryListObjects(sampleNameNutrients);
            }
        }



        /// <summary>
        /// Retrieves the most recent nutrient summary for a soil test field area.
        /// Groups the soiltests of the field area by their sample name, builds the most recent NutrientsSummaryList for each sample name group
        /// and averages them using the GetAverageOfNutrientSummaryListObjects method. 
        /// </summary>
        /// <param name="field">The field the soil test belongs to.</param>
        public NutrientsSummaryList GetMostRecentNutrientsForFieldArea(IField field, DateTime reportDate, Guid soilTestFieldAreaID, string NYear, string targetSampleDepth, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit)
        {

            // Get every soiltest in the field area
            List<ISoilTest> soilTestsForFieldArea = _fieldRepository.SoilTestsForFieldArea(field, soilTestFieldAreaID);

            // Group the soiltests by their sample name
            var sampleNameGroups = _soilTestManager.GroupSoilTestsBySampleName(soilTestsForFieldArea);

            // Iterate through the sample name groups and build a NutrientsSummaryList from the most recent results of each sample name.
            // These nutrient summaries will then be averaged by field

            List<NutrientsSummaryList> sampleNameNutrients = new List<NutrientsSummaryList>();

            foreach (var sampleNameGroup in sampleNameGroups)
            {
                // Depth, date and nYear filtering happen inside GetMostRecentNutrients, so a
                // sample name with no matching test comes back with ReportDate still at
                // DateTime.MinValue.
                NutrientsSummaryList sampleNameSummary = GetMostRecentNutrients(sampleNameGroup.Value.ToList(),reportDate, targetSampleDepth, NYear, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);

                // only add valid soil test results. we have this if statement becasue not all sample names will 
                // have soil tests at an exact sample depth.

                if (sampleNameSummary.ReportDate != DateTime.MinValue)
                {
                    sampleNameNutrients.Add(sampleNameSummary);
                }
                
            }


            // Check if any sample names were found for the specified target sample depth
            if (!sampleNameNutrients.Any())
            {
                // No sample names found for the target depth - return empty summary
                return new NutrientsSummaryList();
            }

            // take the most recent report date of all the sample names, so the nYear filter is accurately reflected in the report
            NutrientsSummaryList averageNutrients = new NutrientsSummaryList();

            // The averager clusters values by each summary's ReportDate, so the date set per
            // sample name decides which values are averaged together.
            averageNutrients = NutrientSummaryListAverager.GetAverageOfNutrientSummaryListObjects(sampleNameNutrients);

            // The averager copies ReportDate from the first summary only; overwriting it with the
            // maximum makes the field report show its newest date. The list is never empty here,
            // so the MinValue branch is not reached.
            averageNutrients.ReportDate  = sampleNameNutrients.Any() ? sampleNameNutrients.Max(x => x.ReportDate) : DateTime.MinValue;

            return averageNutrients;
        }


        /// <summary>
        /// Unlike the field area version, a sample name with no matching test returns an empty
        /// summary with ReportDate at DateTime.MinValue rather than being skipped.
        /// </summary>
        public NutrientsSummaryList GetMostRecentNutrientsForSampleName(IField field, DateTime reportDate, Guid soilTestSampleNameID, string targetSampleDepth, string nYear, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit)
        {
            // Get every soiltest for the sample name
            List<ISoilTest> soilTests = _fieldRepository.SoilTestsForSampleName(field, soilTestSampleNameID);

            return GetMostRecentNutrients(soilTests, reportDate, targetSampleDepth, nYear, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);
        }


        /// <summary>
        /// Loops through all of the soil tests provided and returns a Nutrients summary based on the most recent soil tests.
        /// we have a list of soil tests that exist currently, we will go through them and take the most recent values for each nutrient. 
        /// 
        /// Filters the samples at the soiltest level using target sample depth, report date and nYear
        /// before passing the soiltest objects to the UpdateNutrientSummary method.
        /// </summary>
        private NutrientsSummaryList GetMostRecentNutrients(List<ISoilTest> soilTests, DateTime reportDate, string targetSampleDepth, string nYear, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit)
        {

            // ReportDate starts at DateTime.MinValue; callers read that value as "no matching soil
            // test".
            NutrientsSummaryList nutrientsSummaryList = new NutrientsSummaryList();

            // Tests are passed to UpdateNutrientSummary in list order, so which value wins for a
            // nutrient depends on that method, not on this loop.
            foreach(var soilTest in soilTests)
            {

                // format the sample depth
                string formattedSoilTestSampleDepth = SoilTestHelper.CreateFormattedSampleDepth(soilTest.SampleDepth, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);

                // Filter by sample depth and report date at the soiltest level

                if (!SoilTestHelper.AreDepthsEqual(targetSampleDepth, formattedSoilTestSampleDepth))
                    continue;

                // EndOfDay makes the report date inclusive, so a test reported later on the same
                // day still counts.
                if (soilTest.ReportDate > CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(reportDate))
                    continue;

                // if nYear is empty or whitespace = no filter applied, Or soil sample nYear is not empty and datapoint year = soil sample nYear, then update the nutrient summary
                if (string.IsNullOrWhiteSpace(nYear) || soilTest.UseForNYear == nYear)
                {
                    // Nutrients from VRMR tests are still merged; only their date is kept out of
                    // ReportDate below.
                    nutrientsSummaryList.UpdateNutrientSummary(soilTest);

                    // only update the report date if what we're looking at wasn't auto generated from soiltest manager. report dates of VRMR results are the same as the soiltest
                    // name, not the report date field

                    if (soilTest.ImportType != "VRMR" && nutrientsSummaryList.ReportDate < soilTest.ReportDate)
                    {
                        // Keeps the latest non-VRMR date. If every matching test is VRMR,
                        // ReportDate stays at MinValue and the field area caller drops this sample
                        // name.
                        nutrientsSummaryList.ReportDate = soilTest.ReportDate;
                    }
                }

            }

            return nutrientsSummaryList;
        }

 

        /// <summary>
        /// Gets the most recent nutrient summary for a single sample name (used by sample-point UI).
        /// nYear and reportDate filtering are delegated to GetMostRecentNutrients_ForNYear_SubSoilCompatibility.
        /// </summary>
        public NutrientsSummaryList GetMostRecentNutrientsForSampleName_SubSoilCompatibility(IField field, DateTime reportDate, Guid soilTestSampleNameID, string nYear)
        {
            // Get all soiltests for this sample name (no nYear filter at this level)
            List<ISoilTest> soilTests = _fieldRepository.SoilTestsForSampleName(field, soilTestSampleNameID);

            // No depth filter here: top soil and sub soil are both considered, with top soil
            // taking priority.
            return GetMostRecentNutrients_ForNYear_SubSoilCompatibility(soilTests, reportDate, nYear);
        }

        /// <summary>
        /// Filters <paramref name="soiltests"/> by nYear and report date,
        /// then calculates the nutrient summary for the remaining soil tests
        /// </summary>
        private NutrientsSummaryList GetMostRecentNutrients_ForNYear_SubSoilCompatibility(List<ISoilTest> soiltests, DateTime reportDate, string nYear)
        {
            // Apply nYear and date filters at the soiltest level
            var filtered = soiltests.Where(t =>
                t.ReportDate <= CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(reportDate) &&
                (string.IsNullOrWhiteSpace(nYear) || t.UseForNYear == nYear));

            // The sequence is deferred, so the Where filter runs again for each of the two passes
            // in CalculateNutrientSummaryListForSingleSampleName.
            return CalculateNutrientSummaryListForSingleSampleName(filtered);
        }



        /// <summary>
        /// The date comparison is not extended to the end of the day, unlike the other methods, so
        /// tests later on the same day as a midnight date are excluded.
        /// </summary>
        public NutrientsSummaryList GetMostRecentNutrientsForFieldAreaAtDate(List<ISoilTest> soilTestsForFieldArea, DateTime dateToFindNutrientsFor)
        {

            // Filter by the passed date, AND filter out VRMR imports because a the Modified date on the soil test will be different than the report date.
            List<ISoilTest> soilTestsAtTimePointFilteredByPassedDate = soilTestsForFieldArea.Where(x => (x.ReportDate <= dateToFindNutrientsFor) && (x.ImportType != "VRMR")).ToList();


            // Filtering happens before grouping, so sample names whose tests are all too late or
            // VRMR produce no group at all.
            var SoilTestsGroupedBySampleName = _soilTestManager.GroupSoilTestsBySampleName(soilTestsAtTimePointFilteredByPassedDate);

            // Iterate through the sample name groups and build a NutrientsSummaryList from the most recent results of each sample name.
            // These nutrient summaries will then be averaged by field using the NutrientSummaryListAverager class

            // Create a list of nutrient summary lists so we can do an average at the end. 
            List<NutrientsSummaryList> sampleNameNutrients = new List<NutrientsSummaryList>();

            // Iterate for every sample name that is currently in the program
            foreach (var sampleName in SoilTestsGroupedBySampleName)
            {
                // The depth-priority rule applies here, as in the sub-soil compatibility methods.
                NutrientsSummaryList nutrientSummaryForSingleSampleName = CalculateNutrientSummaryListForSingleSampleName(sampleName.Value);
                sampleNameNutrients.Add(nutrientSummaryForSingleSampleName);
            }


            // With no groups left after filtering, an empty summary is returned.
            if (!sampleNameNutrients.Any())
            {
                return new NutrientsSummaryList();
            }
            else
            {
                return NutrientSummaryListAverager.GetAverageOfNutrientSummaryListObjects(sampleNameNutrients);
            }
        }


        /// <summary>
        /// Takes a list of soiltests that are grouped together by the same sample name and returns a nutrient summary list full of
        /// nutrient values that are the most recent based on the soiltests contained in the list. 
        /// </summary>
        private static NutrientsSummaryList CalculateNutrientSummaryListForSingleSampleName(IEnumerable<ISoilTest> soilTestsForSingleSampleName)
        {
            // Two passes over the same tests: top soil first, then the rest, so sub soil values
            // can only fill nutrients still unset after top soil.
            NutrientsSummaryList nutrientSummaryListForSingleSampleName = new NutrientsSummaryList();

            // Loop through all the soiltests that are to be prioritized, Prioritize soiltests with top sample depths
            foreach (var item in soilTestsForSingleSampleName)
            {
                var topSoilSampleDepth = SoilTestHelper.IsTopSoilSampleDepth(item.SampleDepth);

                if (topSoilSampleDepth)
                {
                    // The flag lets UpdateNutrientSummary_SubSoilCompatibility treat top soil and
                    // sub soil values differently.
                    nutrientSummaryListForSingleSampleName.UpdateNutrientSummary_SubSoilCompatibility(item, topSoilSampleDepth);
                }
            }

            // Loop again and update any nutrients fields that have yet to be populated in the NutrientsSummaryList
            foreach (var item in soilTestsForSingleSampleName)
            {
                var topSoilSampleDepth = SoilTestHelper.IsTopSoilSampleDepth(item.SampleDepth);

                // The second pass visits only non top soil tests, so every test is applied once.
                if (!topSoilSampleDepth)
                {
                    nutrientSummaryListForSingleSampleName.UpdateNutrientSummary_SubSoilCompatibility(item, topSoilSampleDepth);
                }
            }

            return nutrientSummaryListForSingleSampleName;
        }

   


    }

}
