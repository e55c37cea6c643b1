/*
 * Measures yield stability across several crop years for a whole farm. It first gathers the
 * distinct fields planted in any of the given years. For each field, the generator produces
 * multi-year stats, a summary calculator reduces them to a ten-zone stability set, and the sets
 * are averaged across fields. Each field counts equally in that average, whatever its size.
 */
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;

namespace CropRecordsPCL.Models.CropPlanting.ZoneYields;
[SRDISingleton]
public class FarmMultiYearStabilityCalculator
{
    private readonly MultiYearStabilityStatsGenerator _multiYearStabilityStatsGenerator;

    public FarmMultiYearStabilityCalculator(MultiYearStabilityStatsGenerator multiYearStabilityStatsGenerator)
    {
        _multiYearStabilityStatsGenerator = multiYearStabilityStatsGenerator;
    }

    public TenZoneYieldStabilitySet GetMultYearYieldStabilitySetForFarm(IFarm farm, IEnumerable<int> cropYears)
    {
        var fieldsPlantedInTheseYears = GetAllFieldsPlantedInTheseCropYears(farm, cropYears);
        List<TenZoneYieldStabilitySet> tenZoneYieldStabilitySets = new();
        foreach (var field in fieldsPlantedInTheseYears)
        {
            // The same cropYears sequence is passed to the generator for every field, so a field
            // is assessed over all requested years, not only the years it was planted.
            var multiYearStabilityStats = _multiYearStabilityStatsGenerator.CalculateMultiYearStabilityStatsForField(cropYears, field);
            var stabilitySummary = MultiYearStabilityStatsSummaryCalculator.CalculateSummary(multiYearStabilityStats);
            var stabilitySet = stabilitySummary.TenZoneStabilitySet;
            tenZoneYieldStabilitySets.Add(stabilitySet);
        }
        // Plain mean over fields. With no fields planted, the count is zero and every zone becomes
        // 0/0, which is NaN.
        var val = tenZoneYieldStabilitySets.CalculateAverage();
        return val;
    }

    private static List<IField> GetAllFieldsPlantedInTheseCropYears(IFarm farm, IEnumerable<int> cropYears)
    {
        List<IField> fields = new();
        foreach (var cropYear in cropYears)
        {
            var fieldsPlanted = farm.IFieldsPlanted(cropYear, false);
            foreach (var field in fieldsPlanted)
            {
                // Deduplicates by FieldID so a field planted in several years is processed once;
                // its first occurrence is kept.
                if (fields.Any(t => t.FieldID == field.FieldID)) continue;
                fields.Add(field);
            }
        }
        return fields;
    }
}
