/*
 * Computes delta T as air temperature minus an estimated wet-bulb temperature, where the wet-bulb
 * value comes from a closed-form expression in air temperature and relative humidity built from
 * the constants below.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class DeltaTCalculator
{
    private const double HumidityOffsetCoefficient = 8.313659;
    private const double AtanScaleFactor = 0.151977;
    private const double HumidityShiftCoefficient = 1.676331;
    private const double HumidityPowerCoefficient = 0.00391838;
    private const double HumidityPowerAtanFactor = 0.023101;
    private const double BaseOffset = 4.686035;
    private const double HumidityExponent = 1.5;
    
    public double Calculate(double airTemperature, double relativeHumidity)
    {
        var wetBulbTemperature = CalculateWetBulbTemperature(airTemperature, relativeHumidity);
        return airTemperature - wetBulbTemperature;
    }

    /// <summary>
    /// Worked example: airTemperature 20 and relativeHumidity 50 give about 17.19 + 1.557 - 1.550 +
    /// 1.188 - 4.686 ≈ 13.70, so Calculate returns about 6.3.
    /// </summary>
    private double CalculateWetBulbTemperature(double airTemperature, double relativeHumidity) => 
        airTemperature * 
        Math.Atan(AtanScaleFactor * Math.Sqrt(relativeHumidity + HumidityOffsetCoefficient)) + 
        Math.Atan(airTemperature + relativeHumidity) - Math.Atan(relativeHumidity - HumidityShiftCoefficient) +
        (HumidityPowerCoefficient * Math.Pow(relativeHumidity, HumidityExponent) * 
         Math.Atan(HumidityPowerAtanFactor * relativeHumidity)) - BaseOffset;
}
