/*
 * Adjusts soil profile parameters from observed moisture readings. For one profile, Calculate
 * keeps records whose depth plus the offset (cm converted to metres) matches the profile depth
 * within 0.0001. It drops readings at or below 1 degree and converts filtered moisture to
 * fractions, discarding missing, NaN and infinite values. The 2nd and 98th percentiles and the
 * maximum then go to SoilProfileCalculationResult. CalculateMany does this for every profile
 * except the one at an estimated shallow depth, which receives the values of the shallowest
 * calculated layer.
 */
using MathNet.Numerics.Statistics;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

[SRDITransientAsInterfaces]
public class QualeVexIotSoilProfileCalculator : IQualeVexIOTSoilProfileCalculator
{
    private const double Tolerance = 0.0001;
    private const double TemperatureTolerance = 1; // 1 degree Celsius tolerance for temperature sensor

    public SoilProfileCalculationResult Calculate(IQualeVexIOTSoilProfileProperties profile, IEnumerable<QualeVexIOTSoilDto> soilData, double depthOffsetCm)
    {
        ArgumentNullException.ThrowIfNull(profile);
        ArgumentNullException.ThrowIfNull(soilData);

        // Filter order matters: depth and temperature are checked on the raw records before the
        // moisture value is turned into a fraction.
        var soilDataMatchingDepth = soilData
            .Where(x => Math.Abs((x.SoilMoistureDepth + (depthOffsetCm / 100)) - profile.Depth) < Tolerance)
            .Where(x => x.SoilTemperatureValue > TemperatureTolerance)
            .Select(x => x.SoilMoistureFilteredValue / 100)
            .Where(x => x.HasValue && !double.IsNaN(x.Value) && !double.IsInfinity(x.Value))
            .ToList();

        // With no usable readings, the result is an unchanged copy of the profile.
        if (soilDataMatchingDepth.Count == 0)
        {
            return new SoilProfileCalculationResult(profile);
        }

        var vwcLowPercentile = soilDataMatchingDepth.Quantile( 0.02);
        var vwcHighPercentile = soilDataMatchingDepth.Quantile( 0.98);
        var vwcMaximum = soilDataMatchingDepth.Maximum();

        return new SoilProfileCalculationResult(profile, vwcLowPercentile, vwcHighPercentile, vwcMaximum);
    }

    public IEnumerable<SoilProfileCalculationResult> CalculateMany(IEnumerable<IQualeVexIOTSoilProfileProperties> profiles, IEnumerable<QualeVexIOTSoilDto> soilData, double depthOffsetCm)
    {
        // Half the offset, in metres; for example, a 10 cm offset gives 0.05.
        var estimatedDepth = depthOffsetCm / 100 / 2;
        // Excludes the profile at the estimated depth and sorts the rest from shallowest to
        // deepest.
        var calculatedProfiles = profiles
            .Where(x => Math.Abs(x.Depth - estimatedDepth) > Tolerance)
            .OrderBy(x => x.Depth)
            .Select(x => Calculate(x, soilData, depthOffsetCm))
            .ToList();

        // With no other profiles, the result is empty and no estimated entry is added.
        if (calculatedProfiles.Count == 0)
        {
            return Array.Empty<SoilProfileCalculationResult>();
        }

        // At most one profile may sit at the estimated depth, because SingleOrDefault throws when
        // there are several.
        var estimatedCalculation = new SoilProfileCalculationResult(profiles.SingleOrDefault(x => Math.Abs(x.Depth - estimatedDepth) < Tolerance));
        // Copies field capacity, wilting point and porosity from the shallowest calculated layer;
        // depth and Tau are left as they are.
        estimatedCalculation.UpdateFromProfile(calculatedProfiles.First().Result);
        // Appended last, so the list is depth-ordered except for this final entry.
        calculatedProfiles.Add(estimatedCalculation);

        return calculatedProfiles;
    }
}
