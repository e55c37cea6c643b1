/*
 * One day of the year's averaged rainfall, evapotranspiration and temperatures.
 */
namespace CropRecordsPCL.Helper.Daymet;

public readonly record struct DaymetClimateNormal(int Day, double RainfallNorm, double PotentialEvapoTranspiration,
    double TempHigh, double TempLow);
