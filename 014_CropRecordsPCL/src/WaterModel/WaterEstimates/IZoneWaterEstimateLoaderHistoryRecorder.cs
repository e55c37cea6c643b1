/*
 * Keeps ZoneWaterEstimate history as a settable list, with a method that adds single entries.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel.WaterEstimates
{
	public interface IZoneWaterEstimateLoaderHistoryRecorder
	{
		List<ZoneWaterEstimate> ZoneWaterEstimates { get; set; }

		void AddToHistory(ZoneWaterEstimate zoneWaterEstimate);
	}
}
