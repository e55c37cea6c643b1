/*
 * Fills one field's consolidated soil test result with graphs and zone data.
 * GetSoilTestsForFieldAndGenerateGraphs picks the field areas for the requested sample type and
 * computes the sorted sample depths and N years once. It passes these to both graph generation and
 * the per-area soil test lookup. Graph generation builds a dictionary of nutrient sets keyed by
 * year and column name and appends one formatted value per field area to each set. It then draws
 * one graph per graphed column and per deeper depth. FieldConsolidatedSoilTestResult and
 * GraphConsolidatedSoilTestResult are the XML-serialized holders that receive the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator
{
    //Describes the data that will be returned from the SoilTestsConsolidator
    [XmlType("FieldSoilTestResult")]
	public class FieldConsolidatedSoilTestResult
	{
		#region Public Properties

		/// <summary>
		/// Every property starts as an empty string or an empty list rather than null, so Graphs
		/// and FieldAreas can be appended to straight away.
		/// </summary>
		public string FieldName { get; set; } = "";
		public string Crop { get; set; } = "";
		public string Acres { get; set; } = "";

		// Sample Date Year 1
		public string NYear1 { get; set; } = "";

		// Sample Date Year 2
		public string NYear2 { get; set; } = "";

		// Sample Date Year 3
		public string NYear3 { get; set; } = "";

		// Most Recent Sample Date
		public string MostRecentSoilTestDate { get; set; } = "";

		// Graphs
		public List<GraphConsolidatedSoilTestResult> Graphs { get; set; } = new List<GraphConsolidatedSoilTestResult>();

		// Zones Legend
		public string ZonesLegend { get; set; } = string.Empty;

		// Consolidated Soil Test Results
		public List<ConsolidatedSoilTestResult> FieldAreas { get; set; } = new List<ConsolidatedSoilTestResult>();

		#endregion
	}

    /// <summary>
    /// Serialized under the XML type name Graph; Path holds whatever path the graphing code
    /// returned for one drawn nutrient.
    /// </summary>
    [XmlType("Graph")]
	public class GraphConsolidatedSoilTestResult
	{
		#region Public Properties
        [XmlElement("Path")]
		public string Path { get; set; } = "";

    	#endregion
	}

	/// <summary>
	/// Holds only its two injected services, so calls keep no state between them; everything about
	/// a field is passed through method parameters.
	/// </summary>
	[SRDISingleton]
	public class SoilTestGraphGenerator
	{
		private SoilTestsConsolidator _soilTestsConsolidator;
		private IFieldRepository _fieldRepository;
		
		#region Public Constructors
		public SoilTestGraphGenerator(SoilTestsConsolidator soilTestsConsolidator, IFieldRepository fieldRepository)
		{
			_soilTestsConsolidator = soilTestsConsolidator;
			_fieldRepository = fieldRepository;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs in a fixed order: N year details are set on f1 before graphs are added. The
        /// per-area soil tests are fetched last, with the same field areas, sorted depths and N
        /// years used for the graphs.
        /// </summary>
        public void GetSoilTestsForFieldAndGenerateGraphs(IFarm farm, IField field, FieldConsolidatedSoilTestResult f1,
            DateTime ReportDate1,
            CropRecordsPCL.Reports.SoilTestSampleType soilTestSampleType, List<string> VariableRateSampleNames,
            ISoilTestReportFormat soilTestReportFormat,
            string FieldAreaFilter,
            long defaultSoilTestDepth0,
            long defaultSoilTestDepth1, string defaultSoilTestDepthUnit,
            bool useSubSoilCompatability, List<string> subSoilExclusions,
            Dictionary<string, string> columnDisplayFormatLookup)
        {
            // Get FieldAreas
            var fieldAreas = GetFieldAreas(field, soilTestSampleType, VariableRateSampleNames, FieldAreaFilter);

            //calculate these up front so we don't have to query it multiple times
            var sortedFormattedSampleDepths = _soilTestsConsolidator.GetFormattedSampleDepths(field, defaultSoilTestDepth0, defaultSoilTestDepth1,
                defaultSoilTestDepthUnit, fieldAreas).ToArray();
            // Array.Sort on strings uses the default culture-aware comparer, so depths sort as
            // text: labels such as '0-6 in', '12-24 in' and '6-12 in' come out in that order.
            // Index 0 is the depth whose graph carries the bare column name.
            Array.Sort(sortedFormattedSampleDepths);

            //report n years (1,2,3 years/time)
            int maxSoilTestNYear = _fieldRepository.GetMaxSoilTestNYear(field, ReportDate1, fieldAreas);
            // Every later loop skips an entry equal to 0, so only non-zero years produce nutrient
            // sets or soil test lookups.
            List<int> mostRecentThreeNYears = _fieldRepository.GetMostRecentThreeSoilTestNYears(field, maxSoilTestNYear);

            // Set Report Fields
            _soilTestsConsolidator.SetReportFieldNDetails(f1, mostRecentThreeNYears);

            // Generate graphs
            GenerateGraphs(farm, field, f1,
                ReportDate1, soilTestReportFormat, defaultSoilTestDepth0,
                defaultSoilTestDepth1, defaultSoilTestDepthUnit, fieldAreas, sortedFormattedSampleDepths,
                maxSoilTestNYear, mostRecentThreeNYears, subSoilExclusions, columnDisplayFormatLookup);

            // Get Soil Tests for Field Areas and set them
            _soilTestsConsolidator.GetSoilTestsForFieldAreas(farm, field, f1,
                                        ReportDate1,
                                        defaultSoilTestDepth0, defaultSoilTestDepth1,
                                        defaultSoilTestDepthUnit, useSubSoilCompatability,
                                            fieldAreas, sortedFormattedSampleDepths, maxSoilTestNYear, mostRecentThreeNYears,
                                            columnDisplayFormatLookup);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts from the field's active areas and narrows them by sample type. All, or any value
        /// matching no branch, returns the active areas untouched.
        /// </summary>
        private List<string> GetFieldAreas(IField field,
            CropRecordsPCL.Reports.SoilTestSampleType soilTestSampleType,
            List<string> VariableRateSampleNames,
            string FieldAreaFilter)
        {
            var fieldAreas = _fieldRepository.GetActiveFieldAreas(field);
            // Variable rate replaces the list with the caller's sample names outright, keeping
            // their order and not checking them against the active areas.
            if (soilTestSampleType == CropRecordsPCL.Reports.SoilTestSampleType.VariableRate)
            {
                //field areas are all the same as variable rate.
                fieldAreas = VariableRateSampleNames;
            }
            else if (soilTestSampleType == CropRecordsPCL.Reports.SoilTestSampleType.Regular)
            {
                // get all the field areas that are not variable rate samples
                foreach (var sample in VariableRateSampleNames)
                {
                    // List.Remove drops only the first match, so a name present twice in the
                    // active areas keeps one copy.
                    if (fieldAreas.Contains(sample))
                    {
                        fieldAreas.Remove(sample);
                    }
                }

                if (fieldAreas.Contains(""))
                {
                    fieldAreas.Remove("");
                }
            }
            else if (soilTestSampleType == CropRecordsPCL.Reports.SoilTestSampleType.FieldArea)
            {
                // get uniform field areas specified in the filter
                var fieldAreaFilters = FieldAreaFilter.Split(';').ToList();
                // Keeps filter entries that are active areas, in filter order: filter 'A;B;Z' with
                // active areas A, B, C gives A, B. A repeated filter entry appears twice, and
                // FieldAreaFilter must not be null for Split.
                var faFilters = new List<string>();
                foreach (var fa in fieldAreaFilters)
                {
                    if (fieldAreas.Contains(fa))
                    {
                        faFilters.Add(fa);
                    }
                }

                fieldAreas = faFilters;
            }
            else if (soilTestSampleType == CropRecordsPCL.Reports.SoilTestSampleType.All)
            {
                //all field areas, nothing to remove.
            }
            else if (soilTestSampleType == CropRecordsPCL.Reports.SoilTestSampleType.Both)
            {
                //remove a blank field area if there is one, but include everything else.
                if (fieldAreas.Contains(""))
                {
                    // Only the blank entry is dropped; variable-rate and regular areas both stay.
                    fieldAreas.Remove("");
                }
            }

            return fieldAreas;
        }

        private void GenerateGraphs
            (IFarm farm,
            IField field,
            FieldConsolidatedSoilTestResult f1,
            DateTime reportDate,
            ISoilTestReportFormat soilTestReportFormat,
            long defaultSoilTestDepth0,
            long defaultSoilTestDepth1, string defaultSoilTestDepthUnit, List<string> fieldAreas, string[] sortedFormattedSampleDepths,
            int maxSoilTestNYear, List<int> mostRecentThreeNYears, List<string> subSoilExclusions,
            Dictionary<string, string> columnDisplayFormatLookup)
        {
            // Keys come from GetNutrientSetKey and are lower-cased: year 2 and column pH give
            // '-2-ph', and its depth variant gives '-2-ph (6-12 in)'.
            Dictionary<string, CropRecordsPCL.Reports.NutrientSet> nutrientSets =
                new Dictionary<string, CropRecordsPCL.Reports.NutrientSet>();

            // Group NutrientSets into NutrientSet by Nutrient
            if (soilTestReportFormat != null)
            {
                // Create a nutrient set for each graphed column, nyear and sample depth
                if (sortedFormattedSampleDepths.Length > 0)
                {
                    // Dictionary.Add throws on a repeated key, so the non-zero N years must be
                    // distinct and graphed column names must differ beyond case.
                    foreach (var n in mostRecentThreeNYears)
                    {
                        if (n != 0)
                        {
                            foreach (var c in ISoilTestReportFormat_Manager.ReportColumns(soilTestReportFormat))
                            {
                                if (c.ColumnGraphStyle == "Show Graph")
                                {
                                    // The bare-name set stands for the first sorted depth; the
                                    // loop below also creates a suffixed set for every depth,
                                    // including the first.
                                    nutrientSets.Add(GetNutrientSetKey("", n, c.ColumnName),
                                        new CropRecordsPCL.Reports.NutrientSet("", n, sortedFormattedSampleDepths[0]));

                                    foreach (var depth in sortedFormattedSampleDepths)
                                    {
                                        nutrientSets.Add(GetNutrientSetKey("", n, c.ColumnName + " (" + depth + ")"),
                                            new CropRecordsPCL.Reports.NutrientSet("", n, depth));
                                    }
                                }
                            }
                        }
                    }
                }

                // With no report format, no depths or no graphed columns, nothing is drawn and
                // ZonesLegend keeps its previous value.
                if (nutrientSets.Count > 0 && sortedFormattedSampleDepths.Length > 0)
                {
                    // Each field area adds exactly one value to each graphed set per non-zero
                    // year, so ZoneResults index i lines up with fieldAreas[i], the zone titles
                    // handed to the drawing code.
                    foreach (var fieldArea in fieldAreas)
                    {
                        //we'll always do the first sample depth for each nyear
                        foreach (var n in mostRecentThreeNYears)
                        {
                            if (n != 0)
                            {
                                // Fetches the area's consolidated test at the first sorted depth
                                // for this N year; its values feed the bare-name sets.
                                var soilTest = _soilTestsConsolidator.GetConsolidatedSoilTest(fieldArea, field, farm, true, maxSoilTestNYear, mostRecentThreeNYears, reportDate,
                                    defaultSoilTestDepth0,
                                    defaultSoilTestDepth1, defaultSoilTestDepthUnit, false, sortedFormattedSampleDepths[0],
                                    columnDisplayFormatLookup, n.ToString());
                                var sampleDepth = soilTest.SampleDepth;

                                foreach (var c in ISoilTestReportFormat_Manager.ReportColumns(soilTestReportFormat))
                                {
                                    if (c.ColumnGraphStyle == "Show Graph")
                                    {
                                        // Reads the column's value by reflection. The column name
                                        // must match a public property of
                                        // ConsolidatedSoilTestResult exactly, case included, and
                                        // that property's value must be non-null, or this chain
                                        // throws.
                                        var cColumnName = typeof(ConsolidatedSoilTestResult)
                                            .GetProperty(c.ColumnName)
                                            .GetValue(soilTest)
                                            .ToString();

                                        UpdateNutrientSet(nutrientSets, n, c.ColumnName, cColumnName, columnDisplayFormatLookup);
                                    }
                                }
                            }
                        }

                        //we already did the first, so skip it now.
                        for (int i = 1; i < sortedFormattedSampleDepths.Length; i++)
                        {
                            // Depths from index 1 onward feed the sets whose key carries the depth
                            // suffix.
                            foreach (var n in mostRecentThreeNYears)
                            {
                                if (n != 0)
                                {
                                    var soilTest = _soilTestsConsolidator.GetConsolidatedSoilTest(fieldArea, field, farm, true, maxSoilTestNYear, mostRecentThreeNYears, reportDate,
                                        defaultSoilTestDepth0,
                                        defaultSoilTestDepth1, defaultSoilTestDepthUnit, false, sortedFormattedSampleDepths[i],
                                        columnDisplayFormatLookup, n.ToString());
                                    var sampleDepth = soilTest.SampleDepth;

                                    foreach (var c in ISoilTestReportFormat_Manager.ReportColumns(soilTestReportFormat))
                                    {
                                        if (c.ColumnGraphStyle == "Show Graph")
                                        {
                                            var cColumnName = typeof(ConsolidatedSoilTestResult)
                                                .GetProperty(c.ColumnName)
                                                .GetValue(soilTest)
                                                .ToString();

                                            // Passes the suffixed name, which becomes the set's
                                            // NutrientName and is what DrawNutrient matches for
                                            // the deeper-depth graph.
                                            UpdateNutrientSet(nutrientSets, n, c.ColumnName + " (" + sortedFormattedSampleDepths[i] + ")",
                                                cColumnName, columnDisplayFormatLookup);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Generate Graphs
                    foreach (var c in ISoilTestReportFormat_Manager.ReportColumns(soilTestReportFormat))
                    {
                        //Only draw graphs on configured columns and not subsoil columns 
                        if (c.ColumnGraphStyle == "Show Graph" && !subSoilExclusions.Contains(c.ColumnName))
                        {
                            // First comes one graph under the bare name and description, for the
                            // first depth. Excluded sub-soil columns still had their sets filled
                            // above and are only skipped here.
                            GraphConsolidatedSoilTestResult graph = new GraphConsolidatedSoilTestResult();
                            graph.Path = DrawNutrient(fieldAreas, nutrientSets, c.ColumnName, c.ColumnDescription);
                            // An empty path means DrawNutrient found no non-blank value, so the
                            // graph is left out.
                            if (!string.IsNullOrWhiteSpace(graph.Path))
                            {
                                f1.Graphs.Add(graph);
                            }

                            // Then one graph per deeper depth, with the depth appended to both
                            // name and description, matching the names given to UpdateNutrientSet.
                            for (int i = 1; i < sortedFormattedSampleDepths.Length; i++)
                            {
                                graph = new GraphConsolidatedSoilTestResult();
                                graph.Path = DrawNutrient(fieldAreas, nutrientSets, c.ColumnName + " (" + sortedFormattedSampleDepths[i] + ")", c.ColumnDescription + " (" + sortedFormattedSampleDepths[i] + ")");
                                if (!string.IsNullOrWhiteSpace(graph.Path))
                                {
                                    f1.Graphs.Add(graph);
                                }
                            }
                        }
                    }

                    // Generate Zones Legend
                    f1.ZonesLegend = CropRecordsPCL.Reports.SoilTestGraphing.DrawZonesLegend(fieldAreas);
                }
            }
        }

        /// <summary>
        /// Draw the nutrient's graph
        /// </summary>
        /// <param name="zoneTitles">List of all the zones</param>
        /// <param name="nutrientSets">All the nutrient sets</param>
        /// <param name="nutrientName">The nitrient's name</param>
        /// <param name="nutrientDescription">The nutrient's description, formally known as title</param>
        /// <returns>path to the graph that was generated</returns>
        private static string DrawNutrient(List<string> zoneTitles, Dictionary<string, CropRecordsPCL.Reports.NutrientSet> nutrientSets,
            string nutrientName, string nutrientDescription)
        {
            // Selects sets whose NutrientName equals the requested name exactly, case-sensitively,
            // as last written by UpdateNutrientSet. It then orders them by ascending Year.
            var nutrients = nutrientSets
                .Where(n => n.Value.NutrientName == nutrientName)
                .OrderBy(n => n.Value.Year)
                .Select(n => n.Value)
                .ToList();

            string path = string.Empty;

            // Make sure there is at least one zone with a result
            var nonEmptyResult = false;
            // The break leaves only the inner loop; the outer loop keeps running, but the flag
            // stays true.
            foreach (var nutrient in nutrients)
            {
                foreach (var zoneResult in nutrient.ZoneResults)
                {
                    if (!string.IsNullOrWhiteSpace(zoneResult))
                    {
                        nonEmptyResult = true;
                        break;
                    }
                }
            }

            // All-blank results yield an empty path, which the caller treats as no graph.
            if (nonEmptyResult)
            {
                path = CropRecordsPCL.Reports.SoilTestGraphing.DrawNutrient(zoneTitles, nutrientName, nutrientDescription, nutrients);
            }

            return path;
        }
        #endregion

        #region Private Methods
        private static string GetNutrientSetKey(string soilTestSampleName, int nYear, string nutrientName)
		{
			// Example: ('', 2, 'K (6-12 in)') gives '-2-k (6-12 in)'. The sample name is empty at
			// every call here, so keys begin with a dash.
			return soilTestSampleName + "-" + nYear + "-" + nutrientName.ToLowerInvariant();
    	}

		private static void UpdateNutrientSet(Dictionary<string, CropRecordsPCL.Reports.NutrientSet> nutrientSets,
			int nyear, string nutrientName, string nutrientValue, Dictionary<string, string> columnDisplayFormatLookup)
		{
			CropRecordsPCL.Reports.NutrientSet nutrientSet;
			// Lower-casing here and again inside GetNutrientSetKey makes the lookup ignore case,
			// while the original spelling is kept for NutrientName below.
			string key = GetNutrientSetKey("", nyear, nutrientName.ToLowerInvariant());
			// A key with no set is skipped without error.
			if (nutrientSets.TryGetValue(key, out nutrientSet))
			{
				// FormatNutrient applies the column's display format from the lookup before the
				// value is stored as this zone's result.
				nutrientSet.ZoneResults.Add(ConsolidatedSoilTestResult.FormatNutrient(nutrientValue, nutrientName, columnDisplayFormatLookup));

                nutrientSet.NutrientName = nutrientName;
            }
		}
#endregion
    }
}
