/*
 * Builds the farm-level report images for one crop year and provides a helper that normalizes crop
 * names mentioning canola. The report method passes the farm, the options' crop year and the
 * settings to six chart generators in a fixed sequence. Only the yield-by-variety generator also
 * receives the selected crops. The calls are synchronous, so each generator finishes before the
 * next starts, and the method returns an empty result.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class YieldPotentialProgramFarmReportAutoGenertor
{
    private YPPAcresByValueAutoGenerator _acresByValueAutoGenerator;
    private YPPBoxPlotAutoGenerator _boxPlotAutoGenerator;
    private YPPActualVsTargetByMetricAutoGenerator _actualVsTargetByMetricAutoGenerator;
    private YPPAverageYieldByFieldAutoGenerator _averageYieldByFieldAutoGenerator;
    private YPPYieldByVarietyAutoGenerator _yieldByVarietyAutoGenerator;
    private YPPYieldDistributionByZoneAutoGenerator _yieldDistributionByZoneAutoGenerator;

    public YieldPotentialProgramFarmReportAutoGenertor(
        YPPAcresByValueAutoGenerator yppAcresByValueAutoGenerator,
        YPPBoxPlotAutoGenerator yppBoxPlotAutoGenerator,
        YPPActualVsTargetByMetricAutoGenerator yppActualVsTargetByMetricAutoGenerator,
        YPPAverageYieldByFieldAutoGenerator yppAverageYieldByFieldAutoGenerator,
        YPPYieldByVarietyAutoGenerator yppYieldByVarietyAutoGenerator,
        YPPYieldDistributionByZoneAutoGenerator yppYieldDistributionByZoneAutoGenerator)
    {
        _acresByValueAutoGenerator = yppAcresByValueAutoGenerator;
        _boxPlotAutoGenerator = yppBoxPlotAutoGenerator;
        _actualVsTargetByMetricAutoGenerator = yppActualVsTargetByMetricAutoGenerator;
        _averageYieldByFieldAutoGenerator = yppAverageYieldByFieldAutoGenerator;
        _yieldByVarietyAutoGenerator = yppYieldByVarietyAutoGenerator;
        _yieldDistributionByZoneAutoGenerator = yppYieldDistributionByZoneAutoGenerator;
    }
    public AutoGenerateYPPResult AutoGenerateFarmReport(IFarm farm, YPPFarmReportOptions farmReportOptions, AutoGenerateYPPSettings settings)
    {
        // Every generator gets this same crop year; nothing else from the options is used except
        // SelectedCrops below.
        var cropYear = farmReportOptions.CropYear;

        _acresByValueAutoGenerator.Generate(farm, cropYear, settings);
        _boxPlotAutoGenerator.Generate(farm, cropYear, settings);
        _actualVsTargetByMetricAutoGenerator.Generate(farm, cropYear, settings);
        _averageYieldByFieldAutoGenerator.Generate(farm, cropYear, settings);
        _yieldByVarietyAutoGenerator.Generate(farm, cropYear, farmReportOptions.SelectedCrops, settings);
        _yieldDistributionByZoneAutoGenerator.Generate(farm, cropYear, settings);

        return new AutoGenerateYPPResult();
    }
}

public static class YPPFarmReportExtensions
{
    // Case-insensitive, here's why:
    // The Crop Planting ICropVariety2 has the value as "Canola"
    // The CropEvent ICropVariety has the value as "CANOLA"
    private const string Canola = "Canola";

    /// <summary>
    /// Matches canola anywhere in the text, ignoring case, and reports the canonical spelling;
    /// other values are passed back unchanged. For "CANOLA HYBRID" it returns true with matched =
    /// "Canola", and for "Wheat" it returns false with matched = "Wheat". A null value throws
    /// before any comparison.
    /// </summary>
    public static bool ContainsCanola(string value, out string matched)
    {
        if (value.Contains(Canola, StringComparison.InvariantCultureIgnoreCase))
        {
            matched = Canola;
            return true;
        }
        matched = value;
        return false;
    }

}

public class YPPFarmReportOptions
{
    public int CropYear { get; set; }
    /// <summary>
    /// Null is allowed here and is passed straight to the yield-by-variety generator without a
    /// check.
    /// </summary>
    public List<string>? SelectedCrops { get; set; }
}
