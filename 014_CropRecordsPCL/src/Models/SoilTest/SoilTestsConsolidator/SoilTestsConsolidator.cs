/*
 * Builds soil test summaries for one field, either for a list of sample names (grouped by Guid) or
 * for a list of named field areas (grouped by keys cut from the area names). Each public
 * GetConsolidatedSoilTests call reads the farm's default sample depths, gathers the distinct
 * formatted depths from the field's tests and sorts them. It then finds the maximum and three most
 * recent N-years, writes the N-year labels, and asks GetSoilTestsForSampleNames or
 * GetSoilTestsForFieldAreas to fill a fresh FieldConsolidatedSoilTestResult. Those loops call
 * GetConsolidatedSoilTest once per name and depth and append each result to FieldAreas. The filled
 * list is then ordered with a natural string comparer and grouped into the returned dictionary.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.Models.SoilTest.SoilTestSampleName;
using System.Linq;
using System;
using System.Collections.Concurrent;
using CropRecordsPCL.Models.SoilTest.SoilTestFieldArea;

namespace CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator
{
    /// <summary>
    /// Holds only the four injected services and keeps no per-report state; every call builds its
    /// own FieldConsolidatedSoilTestResult, so results from one call never leak into another.
    /// </summary>
    [SRDISingleton]
    public class SoilTestsConsolidator  
    {
        IFieldRepository _fieldRepository;
        ISoilTestFieldAreaRepository _soilTestFieldAreaRepository;
        ISoilTest_Manager _soilTest_Manager;
        CropRecordsPCL.Models.SoilTest.NutrientsSummary.INutrientsSummaryListGenerator _nutrientsSummaryListGenerator;

        /// <summary>
        /// Stores the dependencies without checks; a null argument only surfaces when a method
        /// first uses that service.
        /// </summary>
        public SoilTestsConsolidator(IFieldRepository fieldRepository, ISoilTestFieldAreaRepository soilTestFieldAreaRepository, ISoilTest_Manager soilTest_Manager, CropRecordsPCL.Models.SoilTest.NutrientsSummary.INutrientsSummaryListGenerator nutrientsSummaryListGenerator)
        {
            _fieldRepository = fieldRepository;
            _soilTestFieldAreaRepository = soilTestFieldAreaRepository;
            _soilTest_Manager = soilTest_Manager;
            _nutrientsSummaryListGenerator = nutrientsSummaryListGenerator;
        }

        /// <summary>
        /// Returns one list per result ID; a sample name appears only if a test exists at a depth
        /// starting at 0, and its list then holds that result plus any deeper results that passed
        /// the 30-day window.
        /// </summary>
        public Dictionary<Guid, List<ConsolidatedSoilTestResult>> GetConsolidatedSoilTests(List<(Guid, string)> sampleNames, ICompany company, IFarm farm, IField field, Dictionary<string, string> columnDisplayFormatLookup)
        {
            FieldConsolidatedSoilTestResult f1 = new FieldConsolidatedSoilTestResult { FieldName = field.FieldName };
            (long soilDepth0, long soilDepth1, string soilDepthUnit) = _soilTest_Manager.GetDefaultSoilTestSampleDepths(company, farm.FarmID);
            var sampleNameIds = sampleNames.Select(x => x.Item1).ToList();
            // Depths from every listed sample name are pooled, so each name is later queried at
            // all of them, not just its own.
            var sortedFormattedSampleDepths = GetFormattedSampleDepths(field, soilDepth0, soilDepth1, soilDepthUnit, sampleNameIds).ToArray();

            // The default string sort is textual, not numeric; only the first entry's start depth
            // is checked downstream, so it must parse to 0 for anything to be produced.
            Array.Sort(sortedFormattedSampleDepths);
            // Taken once in UTC and reused as the cutoff for every most-recent lookup and the
            // deeper-depth date check, so all results in one report share the same "now".
            DateTime ReportDate1 = DateTime.UtcNow;
            //soil test NYear
            var MaxSoilTestNYear = _fieldRepository.GetMaxSoilTestNYear(field, ReportDate1, sampleNameIds);
            //set the top 3 soil test years
            var MostRecentThreeNYears = _fieldRepository.GetMostRecentThreeSoilTestNYears(field, MaxSoilTestNYear);
            //fill out the field areas

            SetReportFieldNDetails(f1, MostRecentThreeNYears);
            // Passing false selects the per-depth path; the blended sub-soil branch in the loop is
            // not used from here.
            GetSoilTestsForSampleNames(
                farm,
                field,
                f1,
                ReportDate1,
                soilDepth0,
                soilDepth1,
                soilDepthUnit,
                false,
                sampleNames,
                sortedFormattedSampleDepths,
                MaxSoilTestNYear,
                MostRecentThreeNYears,
                columnDisplayFormatLookup
                );

            Dictionary<Guid, List<ConsolidatedSoilTestResult>> consolidatedSoilTests = new Dictionary<Guid, List<ConsolidatedSoilTestResult>>();
            var stringComparer = new Helper.StringNaturalComparer();
            var id = 1;
            // OrderID runs from 1 across the whole naturally sorted list, not per dictionary key,
            // so it records each result's position in the full report.
            foreach (var consolidatedSoilTest in f1.FieldAreas.OrderBy(x => x.Name, stringComparer).ThenBy(x => x.SampleDepth, stringComparer))
            {
                consolidatedSoilTest.OrderID = id++;
                // Creates the list on first sight of an ID; later results with the same ID, such
                // as deeper depths, are appended in sorted order.
                if (!consolidatedSoilTests.TryGetValue(consolidatedSoilTest.ID, out var consolidatedSoilTestsForID))
                {
                    consolidatedSoilTestsForID = new List<ConsolidatedSoilTestResult>();
                    consolidatedSoilTests.Add(consolidatedSoilTest.ID, consolidatedSoilTestsForID);
                }

                consolidatedSoilTestsForID.Add(consolidatedSoilTest);
            }
            return consolidatedSoilTests;
        }
        /// <summary>
        /// Field-area variant keyed by strings cut from each area name; one result can land under
        /// several keys, and different areas can share a key, e.g. "north 1" and "south 1" both go
        /// under "1". No OrderID is assigned here.
        /// </summary>
        public Dictionary<string, List<ConsolidatedSoilTestResult>> GetConsolidatedSoilTests(List<string> fieldAreas, ICompany company, IFarm farm, IField field, Dictionary<string, string> columnDisplayFormatLookup)
        {
            FieldConsolidatedSoilTestResult f1 = new FieldConsolidatedSoilTestResult { FieldName = field.FieldName };
            (long soilDepth0, long soilDepth1, string soilDepthUnit) = _soilTest_Manager.GetDefaultSoilTestSampleDepths(company, farm.FarmID);
            var sortedFormattedSampleDepths = GetFormattedSampleDepths(field, soilDepth0, soilDepth1, soilDepthUnit, fieldAreas).ToArray();

            Array.Sort(sortedFormattedSampleDepths);
            DateTime ReportDate1 = DateTime.UtcNow;
            //soil test NYear
            var MaxSoilTestNYear = _fieldRepository.GetMaxSoilTestNYear(field, ReportDate1, fieldAreas);
            //set the top 3 soil test years
            var MostRecentThreeNYears = _fieldRepository.GetMostRecentThreeSoilTestNYears(field, MaxSoilTestNYear);
            //fill out the field areas

            SetReportFieldNDetails(f1, MostRecentThreeNYears);
            GetSoilTestsForFieldAreas(
                farm,
                field,
                f1,
                ReportDate1,
                soilDepth0,
                soilDepth1,
                soilDepthUnit,
                false,
                fieldAreas,
                sortedFormattedSampleDepths,
                MaxSoilTestNYear,
                MostRecentThreeNYears,
                columnDisplayFormatLookup
                );

            Dictionary<string, List<ConsolidatedSoilTestResult>> consolidatedSoilTests = new Dictionary<string, List<ConsolidatedSoilTestResult>>();
            var stringComparer =  new Helper.StringNaturalComparer();
            foreach (var consolidatedSoilTest in f1.FieldAreas.OrderBy(x => x.Name, stringComparer).ThenBy(x => x.SampleDepth, stringComparer))
            {
                // A name like "zone 1,2" splits into "zone 1" and "2"; numeric parts are kept as
                // they are, others keep their trailing digits (or last character when there are
                // none), giving keys "1" and "2"; empty parts add no key.
                var fieldKeys = consolidatedSoilTest.Name.Split(',');
                var newKeys = new List<string>();
                foreach (var fieldKey in fieldKeys)
                {
                    // int.TryParse accepts surrounding whitespace and a sign, so in "zone 1, 2"
                    // the part " 2" is kept with its space and becomes a key distinct from "2".
                    if (int.TryParse(fieldKey, out _))
                    {
                        newKeys.Add(fieldKey);
                    }
                    else
                    {
                        // All trailing digits are kept, so "zone 10" yields "10".
                        int start = fieldKey.Length;
                        while (start > 0 && char.IsDigit(fieldKey[start - 1])) start--;
                        if (start < fieldKey.Length) newKeys.Add(fieldKey.Substring(start));
                        else if (fieldKey.Length > 0) newKeys.Add(fieldKey.Substring((fieldKey.Length-1)));
                    }
                }
                // A name that yields the same key twice, e.g. "a1,b1", adds the same result to the
                // "1" list twice.
                foreach (var newKey in newKeys)
                {
                    if (!consolidatedSoilTests.TryGetValue(newKey, out var consolidatedSoilTestsForID))
                    {
                        consolidatedSoilTestsForID = new List<ConsolidatedSoilTestResult>();
                        consolidatedSoilTests.Add(newKey, consolidatedSoilTestsForID);
                    }

                    consolidatedSoilTestsForID.Add(consolidatedSoilTest);
                }

            }
            return consolidatedSoilTests;
        }

        /// <summary>
        /// Resolves the area name to its ID, finds the latest test and latest complete test at
        /// ReportDate, builds a nutrient summary and wraps everything, including all tests for the
        /// area and the shared N-years, in one result object.
        /// </summary>
        public ConsolidatedSoilTestResult GetConsolidatedSoilTest(string soilTestFieldAreaName, IField field, IFarm farm, Boolean Use_P_Olsen, int MaxSoilTestNYear, List<int> MostRecentThreeNYears, DateTime ReportDate, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit, bool useBlended, string targetSampleDepth, Dictionary<string, string> columnDisplayFormatLookup, string NYear = "")
        {
            Guid soilTestFieldAreaId = Guid.Empty;
            if (soilTestFieldAreaId == Guid.Empty)
            {
                // The area ID always comes from the name lookup, since the check above it always
                // succeeds.
                soilTestFieldAreaId = _soilTestFieldAreaRepository.GetSoilTestFieldAreaIDByName(soilTestFieldAreaName);
            }
            ISoilTest mostRecentSoilTest = _fieldRepository.MostRecentSoilTestForFieldAreaAtDate(field, soilTestFieldAreaId, ReportDate);
            // Falls back to the latest test of any kind, so the date below is set whenever at
            // least one test exists.
            ISoilTest mostRecentCompleteSoilTest = _fieldRepository.MostRecentCompleteSoilTestForFieldAreaAtDate(field, soilTestFieldAreaId, ReportDate) ?? mostRecentSoilTest;

            var formattedDateString = string.Empty;
            // The date string stays empty only when the area has no test before ReportDate.
            if (mostRecentSoilTest != null)
            {
                var farmLocalTime = IFarm_Manager.ToFarmLocalTime(mostRecentCompleteSoilTest.ReportDate, farm);
                // Converted to farm-local time and shown with an abbreviated month name, two-digit
                // day and four-digit year in the current culture.
                formattedDateString = $"{farmLocalTime:MMM dd, yyyy}";
            }
            CropRecordsPCL.Models.SoilTest.NutrientsSummary.NutrientsSummaryList nutrientsSummary;
            // The blended summary takes no target depth or default depths; the other branch asks
            // for the nutrients at targetSampleDepth only.
            if (useBlended)
            {
                nutrientsSummary = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldArea_SubSoilCompatibility(field, ReportDate, soilTestFieldAreaId, NYear);
            }
            else
            {
                // NYear comes before targetSampleDepth here but after it in the sample-name call
                // below, so keep the argument order matched to each generator method.
                nutrientsSummary = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldArea(field, ReportDate, soilTestFieldAreaId, NYear, targetSampleDepth, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);
            }
            var soilTests = _fieldRepository.SoilTestsForFieldArea(field, soilTestFieldAreaId).ToList();
            return new ConsolidatedSoilTestResult(_fieldRepository, soilTestFieldAreaName, soilTestFieldAreaId, field, MostRecentThreeNYears, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, columnDisplayFormatLookup, soilTests, formattedDateString, nutrientsSummary);
        }

        /// <summary>
        /// Same flow as the field-area overload, but every lookup is keyed directly by the
        /// sample-name ID, so no name-to-ID lookup is needed.
        /// </summary>
        public ConsolidatedSoilTestResult GetConsolidatedSoilTest(Guid soilTestSampleNameID, string soilTestSampleName, IField field, IFarm farm, Boolean Use_P_Olsen, int MaxSoilTestNYear, List<int> MostRecentThreeNYears, DateTime ReportDate, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit, bool useBlended, string targetSampleDepth, Dictionary<string, string> columnDisplayFormatLookup, string NYear = "")
        {
            ISoilTest mostRecentSoilTest = _fieldRepository.MostRecentSoilTestForSampleNameAtDate(field, soilTestSampleNameID, ReportDate);
            ISoilTest mostRecentCompleteSoilTest = _fieldRepository.MostRecentCompleteSoilTestForSampleNameAtDate(field, soilTestSampleNameID, ReportDate) ?? mostRecentSoilTest;
            var formattedDateString = string.Empty;
            if (mostRecentSoilTest != null)
            {
                var farmLocalTime = IFarm_Manager.ToFarmLocalTime(mostRecentCompleteSoilTest.ReportDate, farm);
                formattedDateString = $"{farmLocalTime:MMM dd, yyyy}";
            }
            CropRecordsPCL.Models.SoilTest.NutrientsSummary.NutrientsSummaryList nutrientsSummary;
            if (useBlended)
            {
                nutrientsSummary = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForSampleName_SubSoilCompatibility(field, ReportDate, soilTestSampleNameID, NYear);
            }
            else
            {
                nutrientsSummary = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForSampleName(field, ReportDate, soilTestSampleNameID, targetSampleDepth, NYear, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);
            }
            var soilTests = _fieldRepository.SoilTestsForSampleName(field, soilTestSampleNameID).ToList();
            return new ConsolidatedSoilTestResult(_fieldRepository, soilTestSampleName, soilTestSampleNameID, field, MostRecentThreeNYears, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, columnDisplayFormatLookup, soilTests, formattedDateString, nutrientsSummary);
        }

        /// <summary>
        /// Pools the distinct formatted depths of every test of every sample name, in first-seen
        /// order; sorting is left to the caller.
        /// </summary>
        public List<string> GetFormattedSampleDepths(IField field, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit, List<Guid> sampleNameIDs)
        {
            List<string> formattedSampleDepths = [];
            foreach (var sampleNameID in sampleNameIDs)
            {
                var soilTests = _fieldRepository.SoilTestsForSampleName(field, sampleNameID);
                AddFormattedSampleDepths(defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, formattedSampleDepths, soilTests);
            }

            return formattedSampleDepths;
        }

        /// <summary>
        /// The optional cutoff is inclusive: tests whose ReportDate is later than it contribute no
        /// depth. Neither caller in this class passes it.
        /// </summary>
        public List<string> GetFormattedSampleDepths(IField field, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit, List<string> fieldAreas, DateTime? testDateCutoff = null)
        {
            List<string> formattedSampleDepths = [];
            foreach (var areaName in fieldAreas)
            {
                var soilTestFieldAreaId = _soilTestFieldAreaRepository.GetSoilTestFieldAreaIDByName(areaName);
                var soilTests = _fieldRepository.SoilTestsForFieldArea(field, soilTestFieldAreaId);
                if (testDateCutoff.HasValue)
                {
                    // ToList keeps the variable a List, which AddFormattedSampleDepths requires.
                    soilTests = soilTests.Where(x => x.ReportDate <= testDateCutoff.Value).ToList();
                }
                AddFormattedSampleDepths(defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, formattedSampleDepths, soilTests);
            }

            return formattedSampleDepths;
        }

        /// <summary>
        /// Appends each new depth to the shared list, so depths from earlier tests and earlier
        /// names are kept and later duplicates dropped.
        /// </summary>
        private void AddFormattedSampleDepths(long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit, List<string> formattedSampleDepths, List<ISoilTest> soilTests)
        {
            foreach (var soilTest in soilTests)
            {
                // Tests imported as "vrmr", in any letter case, add no depth.
                if (soilTest.ImportType.ToLowerInvariant() == "vrmr")
                    continue;

                // The test's own depth is formatted together with the default depths and unit, so
                // all entries in the list share one textual form.
                var formattedSampleDepth = SoilTestHelper.CreateFormattedSampleDepth(soilTest.SampleDepth, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);
                bool add = true;
                foreach (var cfsd in formattedSampleDepths)
                {
                    // Equality is decided by SoilTestHelper.AreDepthsEqual rather than plain
                    // string comparison; the first form seen is the one kept.
                    if (SoilTestHelper.AreDepthsEqual(formattedSampleDepth, cfsd))
                    {
                        add = false;
                        break;
                    }
                }
                if (add) formattedSampleDepths.Add(formattedSampleDepth);
            }
        }

        /// <summary>
        /// For each sample name, fetches the result at the first sorted depth, which must start at
        /// 0; only when that result has a date are deeper depths fetched and added, each filtered
        /// by the 30-day window.
        /// </summary>
        void GetSoilTestsForSampleNames(
            IFarm farm,
            IField field,
            FieldConsolidatedSoilTestResult f1,
            DateTime ReportDate1,
            long defaultSoilTestDepth0,
            long defaultSoilTestDepth1,
            string defaultSoilTestDepthUnit,
            bool useSubSoilCompatability,
            List<(Guid, string)> sampleNames,
            string[] sortedFormattedSampleDepths,
            int MaxSoilTestNYear,
            List<int> MostRecentThreeNYears,
            Dictionary<string, string> columnDisplayFormatLookup
            )
        {
            // Stays MinValue when no name produced a dated top result, which later yields an empty
            // date string.
            DateTime mostRecentReportDate = DateTime.MinValue;
            foreach (var sampleName in sampleNames)
            {
                if (useSubSoilCompatability)
                {
                    var csst = GetConsolidatedSoilTest(sampleName.Item1, sampleName.Item2, field, farm, true, MaxSoilTestNYear, MostRecentThreeNYears, ReportDate1, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, true, string.Empty, columnDisplayFormatLookup);
                    f1.FieldAreas.Add(csst);
                    if (csst.ReportDate > mostRecentReportDate) mostRecentReportDate = csst.ReportDate;
                }
                else
                {
                    // A depth list that is empty, unparsable at its first entry, or not starting
                    // at 0 skips the name entirely.
                    if (sortedFormattedSampleDepths.Length > 0 && SoilTestHelper.TryParseSoilTestSampleDepth(sortedFormattedSampleDepths[0], defaultSoilTestDepthUnit, out var depth0, out var _, out var _) && depth0 == 0)
                    {
                        var csst0 = GetConsolidatedSoilTest(sampleName.Item1, sampleName.Item2, field, farm, true, MaxSoilTestNYear, MostRecentThreeNYears, ReportDate1, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, false, sortedFormattedSampleDepths[0], columnDisplayFormatLookup);
                        if (csst0.ReportDate > mostRecentReportDate) mostRecentReportDate = csst0.ReportDate;

                        // A ReportDate of DateTime.MinValue is treated as no result at this depth,
                        // and none of the deeper depths are tried.
                        if (csst0.ReportDate != DateTime.MinValue)
                        {
                            f1.FieldAreas.Add(csst0);

                            for (int j = 1; j < sortedFormattedSampleDepths.Length; j++)
                            {
                                var csstj = GetConsolidatedSoilTest(sampleName.Item1, sampleName.Item2, field, farm, true, MaxSoilTestNYear, MostRecentThreeNYears, ReportDate1, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, false, sortedFormattedSampleDepths[j], columnDisplayFormatLookup);
                                // Date parts only, in either direction: with the top test on day
                                // D, a deeper test on D-20 or D+20 is kept, while one on D+45 is
                                // dropped; tests dated after today's UTC date are also dropped.
                                if ((Math.Abs((csstj.ReportDate.Date - csst0.ReportDate.Date).TotalDays) <= 30) && (csstj.ReportDate.Date <= ReportDate1.Date))
                                {
                                    f1.FieldAreas.Add(csstj);
                                }
                            }
                        }
                    }
                }
            }
            // Only the top-depth results feed this date, shown with the full month name, unlike
            // the short month used per result.
            f1.MostRecentSoilTestDate = mostRecentReportDate == DateTime.MinValue ? string.Empty :  mostRecentReportDate.ToString("MMMM dd, yyyy");
        }

        /// <summary>
        /// Field-area twin of GetSoilTestsForSampleNames with the same depth and 30-day rules,
        /// looking each area up by name.
        /// </summary>
        public void GetSoilTestsForFieldAreas(
            IFarm farm,
            IField field,
            FieldConsolidatedSoilTestResult f1,
            DateTime ReportDate1,
            long defaultSoilTestDepth0,
            long defaultSoilTestDepth1,
            string defaultSoilTestDepthUnit,
            bool useSubSoilCompatability,
            List<string> fieldAreas,
            string[] sortedFormattedSampleDepths,
            int MaxSoilTestNYear,
            List<int> MostRecentThreeNYears,
            Dictionary<string, string> columnDisplayFormatLookup 
            )
        {
            DateTime mostRecentReportDate = DateTime.MinValue;
            foreach (var fieldArea in fieldAreas)
            {
                if (useSubSoilCompatability)
                {
                    // In the blended path each area yields exactly one result, added even when it
                    // has no test date.
                    var csst = GetConsolidatedSoilTest(fieldArea, field, farm, true, MaxSoilTestNYear, MostRecentThreeNYears, ReportDate1, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, true, string.Empty, columnDisplayFormatLookup);
                    f1.FieldAreas.Add(csst);
                    if (csst.ReportDate > mostRecentReportDate) mostRecentReportDate = csst.ReportDate;
                }
                else
                {
                    if (sortedFormattedSampleDepths.Length > 0 && SoilTestHelper.TryParseSoilTestSampleDepth(sortedFormattedSampleDepths[0], defaultSoilTestDepthUnit, out var depth0, out var _, out var _) && depth0 == 0)
                    {
                        var csst0 = GetConsolidatedSoilTest(fieldArea, field, farm, true, MaxSoilTestNYear, MostRecentThreeNYears, ReportDate1, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, false, sortedFormattedSampleDepths[0], columnDisplayFormatLookup);
                        if (csst0.ReportDate > mostRecentReportDate) mostRecentReportDate = csst0.ReportDate;

                        // As in the sample-name loop, an undated top result stops this area from
                        // adding any depth.
                        if (csst0.ReportDate != DateTime.MinValue)
                        {
                            f1.FieldAreas.Add(csst0);

                            for (int j = 1; j < sortedFormattedSampleDepths.Length; j++)
                            {
                                var csstj = GetConsolidatedSoilTest(fieldArea, field, farm, true, MaxSoilTestNYear, MostRecentThreeNYears, ReportDate1, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, false, sortedFormattedSampleDepths[j], columnDisplayFormatLookup);
                                if ((Math.Abs((csstj.ReportDate.Date - csst0.ReportDate.Date).TotalDays) <= 30) && (csstj.ReportDate.Date <= ReportDate1.Date))
                                {
                                    f1.FieldAreas.Add(csstj);
                                }
                            }
                        }
                    }
                }
            }
            // Empty when no area produced a dated top result.
            f1.MostRecentSoilTestDate = mostRecentReportDate == DateTime.MinValue ? string.Empty : mostRecentReportDate.ToString("MMMM dd, yyyy");
        }

        /// <summary>
        /// Writes up to three N-year labels in list order; years beyond the third are ignored, and
        /// labels for missing years are left unchanged.
        /// </summary>
        public void SetReportFieldNDetails(FieldConsolidatedSoilTestResult f1, List<int> MostRecentThreeNYears)
        {
            int i = 0;
            foreach (var n in MostRecentThreeNYears)
            {
                string ns = n.ToString();
                string nsDisplayString = "";
                // Only a four-character number is labelled: 1234 becomes "N(34)", while a value
                // such as 0 or a negative three-digit number gives an empty label.
                if (ns.Length == 4)
                {
                    nsDisplayString = "N(" + ns.Substring(2, 2) + ")";
                }

                if (i == 0) f1.NYear1 = nsDisplayString;
                if (i == 1) f1.NYear2 = nsDisplayString;
                if (i == 2) f1.NYear3 = nsDisplayString;
                i += 1;
            }
        }
    }
}
