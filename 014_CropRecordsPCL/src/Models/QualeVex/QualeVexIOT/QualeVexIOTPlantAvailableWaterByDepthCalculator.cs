using RenraTec.Models.QualeVex.QualeVexIOT;
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

/// <summary>
/// Reports plant-available water for one sensor depth as percentages of volume. When no profile
/// matches the adjusted depth or no filtered moisture exists, IsValid is false and both percentages
/// stay zero.
/// </summary>
public class QualeVexIOTPlantAvailableWaterByDepthCalculator
{
    public double DisplayDepth { get; }
    public double AvailableWaterPercentage { get; }
    public double PotentialAvailableWaterPercentage { get; }
    public bool IsFrozen { get; }
    public bool IsValid { get; }

    public QualeVexIOTPlantAvailableWaterByDepthCalculator(
        QualeVexIOTSoilDto soilRecord,
        IEnumerable<IQualeVexIOTSoilProfileProperties> profiles,
        double depthOffsetCm,
        double displayDepth)
    {
        DisplayDepth = displayDepth;
        // Readings at or below 1 degree count as frozen; frozen readings are still computed here,
        // only flagged.
        IsFrozen = soilRecord.SoilTemperatureValue <= 1.0;

        // Calculate adjusted depth from the moisture sensor depth and depth offset
        var adjustedDepth = QualeVexIOTSoilDepthUtilities.CalculateAdjustedDepth(
            soilRecord.SoilMoistureDepth, depthOffsetCm);

        // Find matching profile for this depth
        var matchingProfile = profiles.FirstOrDefault(profile => 
            Math.Abs(profile.Depth - adjustedDepth) < 0.001); // Use small tolerance for floating point comparison

        // The profile match uses a 0.001 tolerance on depth, so a depth offset that does not land
        // on a profile depth leaves the record invalid.
        if (matchingProfile == null || !soilRecord.SoilMoistureFilteredValue.HasValue)
        {
            IsValid = false;
            return;
        }

        IsValid = true;

        // Calculate available water percentage
        // Convert moisture percentage to fraction (e.g., 25.5% -> 0.255)
        var moistureFraction = soilRecord.SoilMoistureFilteredValue.Value / 100.0;

        // Available water = current moisture - wilting point (lower limit)
        var availableWater = Math.Max(0, moistureFraction - matchingProfile.WiltingPoint);

        // Maximum available water = field capacity - wilting point
        var maxAvailableWater = matchingProfile.FieldCapacity - matchingProfile.WiltingPoint;

	    // Example: moisture 25.5% with wilting point 0.15 and field capacity 0.30 gives 10.5
	    // available and 15 potential.
	    AvailableWaterPercentage = availableWater * 100.0;
	    PotentialAvailableWaterPercentage = maxAvailableWater * 100.0;
    }
}
