/*
 * Holds one date's summed plant-available water, or marks the date as frozen with no total. The
 * summing constructor adds, for each record that has a filtered moisture value and a profile at
 * its adjusted depth, the moisture fraction minus the wilting point, times the layer thickness.
 */
using RenraTec.Models.QualeVex.QualeVexIOT;
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPlantAvailableWaterCalculator
{
	public double Result { get; }
	public DateTime Date { get; }
	public bool IsFrozen { get; }

	/// <summary>
	/// Frozen placeholder: Result stays 0.
	/// </summary>
	public QualeVexIOTPlantAvailableWaterCalculator(DateTime date)
	{
		Date = date;
		IsFrozen = true;
	}

	/// <summary>
	/// IsFrozen stays false here, whatever the records' temperatures are.
	/// </summary>
	public QualeVexIOTPlantAvailableWaterCalculator(IEnumerable<QualeVexIOTSoilDto> soilData, IEnumerable<IQualeVexIOTSoilProfileProperties> profiles, double depthOffset, DateTime date)
	{
		Date = date;

		double averageWaterAvailable = 0;

		foreach (var record in soilData)
		{
			if (!record.SoilMoistureFilteredValue.HasValue)
			{
				continue;
			}

			var adjustedDepth = QualeVexIOTSoilDepthUtilities.CalculateAdjustedDepth(record.SoilMoistureDepth, depthOffset);

			var matchingProfile = profiles.FirstOrDefault(profile =>
				Math.Abs(profile.Depth - adjustedDepth) < 0.001);

			if (matchingProfile == null)
			{
				continue;
			}
			// Not clamped at zero, so a layer below the wilting point lowers the total.
			var waterAvailableAtDepth = (record.SoilMoistureFilteredValue.Value / 100.0) - matchingProfile.WiltingPoint;
			var layerThickness = QualeVexIOTSoilDepthUtilities.GetLayerThickness(adjustedDepth);

			averageWaterAvailable += waterAvailableAtDepth * layerThickness;
		}
		Result = averageWaterAvailable;
	}
}
