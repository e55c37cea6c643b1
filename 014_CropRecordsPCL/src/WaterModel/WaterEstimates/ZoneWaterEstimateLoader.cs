/*
 * Converts an Evapotranspiration run into a single zone-1 ZoneWaterEstimate, with one
 * DailyWaterEstimate per snapshot in collection order. The result is then recorded in history. An
 * exception part-way through is logged. The estimate is still recorded and returned with the
 * entries added so far.
 */
using Microsoft.Extensions.Logging;
using ValueOf;

namespace CropRecordsPCL.WaterModel.WaterEstimates;

[SRDISingletonAsInterfaces]
public class ZoneWaterEstimateLoader(ILogger<ZoneWaterEstimateLoader> logger, IZoneWaterEstimateLoaderHistoryRecorder zoneWaterEstimateLoaderHistoryRecorder) : IZoneWaterEstimateLoader
{
    public ZoneWaterEstimate LoadZoneWaterEstimate(Evapotranspiration evapotranspiration)
    {

        var zoneWaterEstimate = new ZoneWaterEstimate(1);
        try
        {
            DailyWeather? weatherForPreviousDay = null;
            foreach (var dailySnapShot in evapotranspiration.DailySnapshotCollection)
            {
                // The previous interval's weather is carried forward so each snapshot's call gets
                // the one before it. It is null for the first snapshot.
                zoneWaterEstimate.HourlyWaterEstimates.Add(CreateDailyWaterEstimateFromDailySnapShot(dailySnapShot, evapotranspiration, weatherForPreviousDay));
                weatherForPreviousDay = dailySnapShot.WeatherForInterval;
            }
        }
        catch (Exception e)
        {
            logger.LogError(e.ToString());
        }

        zoneWaterEstimateLoaderHistoryRecorder.AddToHistory(zoneWaterEstimate);
        return zoneWaterEstimate;
    }
    private static DailyWaterEstimate CreateDailyWaterEstimateFromDailySnapShot(EvapotranspirationDailySnapshot dailySnapShot, Evapotranspiration evapotranspiration, DailyWeather? weatherForPreviousDay)
    {
        // The index-0 snapshot gets only its index, and every other value keeps its NaN or empty
        // default.
        if (dailySnapShot.Index == 0)
        {
            return new DailyWaterEstimate
            {
                Index = 0,
            };
        }

        var weatherForInterval = dailySnapShot.WeatherForInterval;
        // Humidity and InterpolatedWeather are not copied here, so they keep NaN and false.
        var dailyWaterEstimate = new DailyWaterEstimate
        {
            Index = dailySnapShot.Index,
            IntervalDateTime = weatherForInterval.IntervalDateTime,
            MaxTemp_degC = weatherForInterval.MaxTemp_degC,
            MinTemp_degC = weatherForInterval.MinTemp_degC,
            Precipitation_mm = weatherForInterval.Precipitation_mm,
            WindSpeed_km_per_h = weatherForInterval.WindSpeed_km_per_h,
            SolarRadiation_w_per_m2 = weatherForInterval.SolarRadiation_w_per_m2,
            Irrigation_mm = weatherForInterval.Irrigation_mm,
            De_i_mm = dailySnapShot.De_i_mm,
            VMC_mm = dailySnapShot.VMC_mm,
            Zr_Factor__m = dailySnapShot.Zr_Factor__m,
            Zr_Adj__m = dailySnapShot.Zr_Adj__m,
            StoragePot__mm = dailySnapShot.StoragePot__mm,
            VMC_At_Field_Capacity__mm = dailySnapShot.VMC_At_Field_Capacity__mm,
            Infiltration_Potential__mm = dailySnapShot.Infiltration_Potential__mm.Value,
            StorageActual__mm = dailySnapShot.StorageActual__mm,
            EtcAdj__mm_per_hr = dailySnapShot.EtcAdj__mm_per_hr.Value,
            VMC_At_Permanent_Wilting_Point__mm = dailySnapShot.VMC_At_Permanent_Wilting_Point__mm,
            RAW_TotalSoFar__mm = dailySnapShot.RAW_TotalSoFar__mm,
            CropGrowthStage = dailySnapShot.CurrentCropGrowthStage.stage,
        };
        return dailyWaterEstimate;
    }
}
