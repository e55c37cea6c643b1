/*
 * Sums, in the constructor, three totals over the soil layers down to the root depth:
 * plant-available water, its potential maximum, and the deficit to field capacity. Each record
 * with a filtered moisture value is placed at an adjusted depth and matched to the profile at that
 * depth. Its per-unit fractions are multiplied by the layer thickness and added to the running
 * totals. Records with no value, records deeper than the root depth and records with no matching
 * profile add nothing.
 */
using RenraTec.Models.QualeVex.QualeVexIOT;
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPlantAvailableWaterByZoneCalculator
{
    public double AvailableWaterMm { get; }
    public double PotentialAvailableWaterMm { get; }
    public double FieldCapacityDeficitMm { get; }
    public bool HasFrozenData { get; }

    public QualeVexIOTPlantAvailableWaterByZoneCalculator(
        IEnumerable<QualeVexIOTSoilDto> soilData,
        IEnumerable<IQualeVexIOTSoilProfileProperties> profiles,
        double depthOffsetCm,
        double rootDepth)
    {
        // Materialised once, so the frozen check and the loop both read the same list.
        var soilDataList = soilData.ToList();
        // Checks every record, including ones the loop later skips; a temperature of exactly 1.0
        // counts as frozen.
        HasFrozenData = soilDataList.Any(x => x.SoilTemperatureValue <= 1.0);

        double totalAvailableWaterMm = 0;
        double totalPotentialAvailableWaterMm = 0;
        double totalFieldCapacityDeficitMm = 0;

        foreach (var record in soilDataList)
        {
            if (!record.SoilMoistureFilteredValue.HasValue)
            {
                continue;
            }

            var adjustedDepth = QualeVexIOTSoilDepthUtilities.CalculateAdjustedDepth(
                record.SoilMoistureDepth, depthOffsetCm);

            // A layer exactly at the root depth is still counted.
            if (adjustedDepth > rootDepth)
            {
                continue;
            }

            // Depths match within 0.001; the first match wins if several profiles fall inside that
            // tolerance.
            var matchingProfile = profiles.FirstOrDefault(profile =>
                Math.Abs(profile.Depth - adjustedDepth) < 0.001);

            if (matchingProfile == null)
            {
                continue;
            }

            var moistureFraction = record.SoilMoistureFilteredValue.Value / 100.0;
            var layerThickness = QualeVexIOTSoilDepthUtilities.GetLayerThickness(adjustedDepth);
            // Available water is clamped at zero, so a layer drier than the wilting point adds
            // nothing.
            var availableWater = Math.Max(0, moistureFraction - matchingProfile.WiltingPoint);
            var maxAvailableWater = matchingProfile.FieldCapacity - matchingProfile.WiltingPoint;
            // The deficit is not clamped. For example, with field capacity 0.30 and moisture 35%
            // the deficit is -0.05, which lowers the total deficit.
            var fieldCapacityDeficit = matchingProfile.FieldCapacity - moistureFraction;

            totalAvailableWaterMm += availableWater * layerThickness;
            totalPotentialAvailableWaterMm += maxAvailableWater * layerThickness;
            totalFieldCapacityDeficitMm += fieldCapacityDeficit * layerThickness;
        }

        AvailableWaterMm = totalAvailableWaterMm;
        PotentialAvailableWaterMm = totalPotentialAvailableWaterMm;
        FieldCapacityDeficitMm = totalFieldCapacityDeficitMm;
    }
}
