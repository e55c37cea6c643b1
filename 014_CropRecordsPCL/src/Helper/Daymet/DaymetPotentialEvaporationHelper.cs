using System;

namespace CropRecordsPCL.Helper.Daymet;

/// <summary>
/// Helper methods for calculating potential evaporation using Daymet climate data.
/// This implementation uses the Hargreaves approach for reference evapotranspiration (ET₀).
/// </summary>
public static class DaymetPotentialEvaporationHelper
{
    /// <summary>
    /// Calculates daily potential evaporation using the Hargreaves method.
    /// </summary>
    /// <param name="Rs">Shortwave solar radiation (W/m²)</param>
    /// <param name="tmin">Daily minimum temperature (degrees C)</param>
    /// <param name="tmax">Daily maximum temperature (degrees C)</param>
    /// <param name="ea">Actual vapor pressure (Pa)</param>
    /// <param name="lenSeconds">Day length seconds of light</param>
    /// <returns>Potential evaporation in mm/day</returns>
    public static double CalcPotentialEvap(double Rs, double tmin, double tmax, double ea, double lenSeconds)
    {
        // Multiplying by the day length in seconds and dividing by 1e6 turns the daylight mean W/m² into MJ/m² per day,
        // so 200 W/m² over 12 hours becomes 8.64.
        var gs = Rs * lenSeconds / 1e6;
        var tavg = (tmin + tmax) / 2; // Average temperature for calculations

        // A negative range is clamped to 0 so the square root never returns NaN. The result is
        // then 0.
        var tdif = Math.Max(tmax - tmin, 0); // Ensure tmax >= tmin

        // Hargreaves daytime formula, converted from W per m² to mm per day dividing by 2.45 MJ per kg
        return (0.0023 * (tavg + 17.8) * Math.Sqrt(tdif) * gs) / 2.45;
    }
}
