/*
 * Sets up a dynamic volumetric water content grid in percent by volume, averaged across the grid.
 * Its soil-based method returns a clock-seeded random integer instead of a value computed from its
 * arguments. The evapotranspiration hook returns 0. The System import supplies Random and
 * DateTime.
 */
using System;

namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_VolumetricWaterContent_PercentVol : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_VolumetricWaterContent_PercentVol()
    {
            Title = "Volumetric Water Content At Time (%Vol)";
            GridUnits = "%Vol";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Volumetric_Water_Content-%Vol";
            // Uses Average rather than Sum, unlike the mm version of this grid.
            TotalGridOperation = TotalGridOperation.Average;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG , double percentWaterUsedPerDay)
        {
            // The seed is (day of year + millisecond) × minute × hour from the local clock, so it
            // is 0 whenever the minute or the hour is 0.
            Random random = new((DateTime.Now.DayOfYear + DateTime.Now.Millisecond) * DateTime.Now.Minute * DateTime.Now.Hour);
           // Random.Next(1, 100) excludes its upper bound, so the result is an integer from 1 to
           // 99.
           return random.Next(1, 100);
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 for every depth.
            return 0;
        }
}
