/*
 * Reads, for one field and date, the most recent soil test values of each variable-rate soil test
 * field area and spreads them over numbered zones. Each field area name stands for a pair of
 * zones, and the values found for it are written to both zones. Values are first turned into
 * rounded strings and then parsed back to doubles into NutrientMapsZoneRates, which keeps one
 * per-zone set for each nutrient.
 */
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.Models.SoilTest.SoilTestFieldArea;
using CropRecordsPCL.NutrientPPM;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

/// <summary>
/// Holds one NutrientValuesByZone per nutrient, each built over its own zeroed ten-element array,
/// so zones that no field area writes keep their initial values.
/// </summary>
public class NutrientMapsZoneRates
{
    public NutrientValuesByZone NutrientValuesByZoneN { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneP { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneK { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneS { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneOM { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZonePH { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneSalinity { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneZn { get; set; } = new NutrientValuesByZone(new double[10]);
    public NutrientValuesByZone NutrientValuesByZoneCu { get; set; } = new NutrientValuesByZone(new double[10]);
}


[SRDISingleton]
public class NutrientMapsZoneRatesLoader
{
    private readonly ISoilTestFieldAreaRepository _soilTestFieldAreaRepository;
    private readonly IFieldRepository _fieldRepository;
    private readonly INutrientsSummaryListGenerator _nutrientsSummaryListGenerator;
    public NutrientMapsZoneRatesLoader(ISoilTestFieldAreaRepository soilTestFieldAreaRepository, IFieldRepository fieldRepository, INutrientsSummaryListGenerator nutrientsSummaryListGenerator)
    {
        _soilTestFieldAreaRepository = soilTestFieldAreaRepository;
        _fieldRepository = fieldRepository;
        _nutrientsSummaryListGenerator = nutrientsSummaryListGenerator;
    }
    /// <summary>
    /// Returns null for a null field. Field areas are handled in the order
    /// GetVariableRateSoilTestFieldAreaNames gives them, and a later area that maps to the same
    /// zone overwrites an earlier one.
    /// </summary>
    public NutrientMapsZoneRates GetZoneRates(IField field, DateTime dateTimeToGetRatesAt)
    {
        if (field == null) { return null; }
        var nutrientSummaryRates = new NutrientMapsZoneRates();

        // 1) Go through each soil test field area, get the latest soil tests
        foreach (string fieldAreaName in SoilTestFieldAreaNames.GetVariableRateSoilTestFieldAreaNames())
        {
            var fieldAreaID = _soilTestFieldAreaRepository.GetSoilTestFieldAreaIDByName(fieldAreaName);
            var fieldSoilTests = _fieldRepository.SoilTestsForFieldArea(field, fieldAreaID);
            var nutrientSummary = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldAreaAtDate(fieldSoilTests, dateTimeToGetRatesAt);

            string n = StringDoubleHelper.LimitDecimals( nutrientSummary.N_Total_Consolidated_lb, 0);
            // P is empty when there is no value. Otherwise it goes through LimitDecimals with 0
            // decimals, and a recorded source is appended in parentheses, giving text such as "23
            // (source)".
            string p = string.IsNullOrWhiteSpace(nutrientSummary.P_Consolidated) ? string.Empty : string.IsNullOrWhiteSpace(nutrientSummary.P_ConsolidatedSource) ? StringDoubleHelper.LimitDecimals(nutrientSummary.P_Consolidated, 0) : StringDoubleHelper.LimitDecimals(nutrientSummary.P_Consolidated, 0) + " (" + nutrientSummary.P_ConsolidatedSource + ")";
            string k = StringDoubleHelper.LimitDecimals(nutrientSummary.K, 0);
            (double sampleMinDepthIN, double sampleMaxDepthIN) sampleDepthIN = SoilTestHelper.GetSampleDepthInInches(nutrientSummary.SampleDepth, 8d, 24d);
            // S is converted to pounds using the sample depth range in inches parsed from
            // SampleDepth, and only then limited to 0 decimals.
            string s_lb = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutrientSummary.S_Consolidated, nutrientSummary.S_ConsolidatedUnit, sampleDepthIN.sampleMinDepthIN, sampleDepthIN.sampleMaxDepthIN);
            string s = StringDoubleHelper.LimitDecimals(s_lb, 0);
            string omPercent = StringDoubleHelper.LimitDecimals(nutrientSummary.OMPercent, 1);
            string pH = StringDoubleHelper.LimitDecimals(nutrientSummary.pH, 1);
            string salinityString = nutrientSummary.Salinity;
            double salinityDouble = 0;
            // An empty salinity string stays 0; any other text is parsed, and text that is not
            // a number also stays 0.
            if (String.Compare(salinityString, "") != 0)
            {
                salinityDouble = GetDoubleOrDefault(salinityString); 
            }
            // Salinity is written with two decimals, so 1.5 becomes "1.50" and an unparsed value
            // becomes "0.00"; it is parsed back to a double in AddNutrientSummaryRates.
            string salinity = string.Format("{0:0.00}", salinityDouble);
            string cu = StringDoubleHelper.LimitDecimals(nutrientSummary.Cu, 0);
            string zn = StringDoubleHelper.LimitDecimals(nutrientSummary.Zn, 0);

            (int zone1, int zone2) zones = GetZonesAandBFromFieldAreaName(fieldAreaName);
            // Both zones of the pair get identical values. A field area name that
            // GetZonesAandBFromFieldAreaName does not know yields (0, 0), so both calls write zone
            // 0.
            AddNutrientSummaryRates(nutrientSummaryRates, zones.zone1, n, p, k, s, omPercent, pH, salinity, cu, zn);
            AddNutrientSummaryRates(nutrientSummaryRates, zones.zone2, n, p, k, s, omPercent, pH, salinity, cu, zn);

        }

        return nutrientSummaryRates;
    }
    private void AddNutrientSummaryRates(NutrientMapsZoneRates nutrientMapsZoneRates, int zone, string n, string p, string k, string s, string omPercent, string pH, string salinity, string cu, string zn)
    {
        nutrientMapsZoneRates.NutrientValuesByZoneN[zone] = GetDoubleOrDefault(n);
        // Only the digits of P are kept before parsing, which drops the appended source and
        // spaces, so "23 (source)" parses as 23 and an empty P parses as 0.
        nutrientMapsZoneRates.NutrientValuesByZoneP[zone] = GetDoubleOrDefault(new string(p.Where(Char.IsDigit).ToArray()));
        nutrientMapsZoneRates.NutrientValuesByZoneK[zone] = GetDoubleOrDefault(k);
        nutrientMapsZoneRates.NutrientValuesByZoneS[zone] = GetDoubleOrDefault(s);
        nutrientMapsZoneRates.NutrientValuesByZoneOM[zone] = GetDoubleOrDefault(omPercent);
        nutrientMapsZoneRates.NutrientValuesByZonePH[zone] = GetDoubleOrDefault(pH);
        nutrientMapsZoneRates.NutrientValuesByZoneSalinity[zone] = GetDoubleOrDefault(salinity);
        nutrientMapsZoneRates.NutrientValuesByZoneCu[zone] = GetDoubleOrDefault(cu);
        nutrientMapsZoneRates.NutrientValuesByZoneZn[zone] = GetDoubleOrDefault(zn);
    }
    /// <summary>
    /// Parses with the current culture. Null, empty or non-numeric text gives 0, because TryParse
    /// sets its out value to 0 on failure and the result is not checked.
    /// </summary>
    private double GetDoubleOrDefault(string stringDouble)
    {
        double doubleDbl = 0;
        double.TryParse(stringDouble, out doubleDbl);
        return doubleDbl;
    }
    /// <summary>
    /// Matches field area names exactly, including case and spacing. Each known name maps to two
    /// consecutive zones, from (1, 2) to (9, 10), and any other name maps to (0, 0).
    /// </summary>
    private (int, int) GetZonesAandBFromFieldAreaName(string fieldAreaName)
    {
        if (fieldAreaName == "zone 1,2") { return (1, 2); }
        if (fieldAreaName == "zone 3,4") { return (3, 4); }
        if (fieldAreaName == "zone 5,6") { return (5, 6); }
        if (fieldAreaName == "zone 7,8") { return (7, 8); }
        if (fieldAreaName == "zone 9,10") { return (9, 10); }
        return (0, 0);
    }
}
