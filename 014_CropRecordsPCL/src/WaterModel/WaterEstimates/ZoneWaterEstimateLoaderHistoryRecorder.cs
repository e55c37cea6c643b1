
/*
 * Keeps every estimate passed to AddToHistory in call order; nothing here removes entries.
 */
namespace CropRecordsPCL.WaterModel.WaterEstimates;

[SRDISingletonAsInterfaces]
public class ZoneWaterEstimateLoaderHistoryRecorder : IZoneWaterEstimateLoaderHistoryRecorder
{
    public List<ZoneWaterEstimate> ZoneWaterEstimates { get; set; } = [];

    public void AddToHistory(ZoneWaterEstimate zoneWaterEstimate)
    {
        ZoneWaterEstimates.Add(zoneWaterEstimate);
    }
}
