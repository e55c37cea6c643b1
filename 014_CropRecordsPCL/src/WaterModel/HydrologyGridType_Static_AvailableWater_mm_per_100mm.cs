/*
 * Sets up a static standard grid of available water in mm per 100 mm, averaged across the grid. It
 * converts the cm/cm value with ConvertUnits from the Helper namespace and returns it as a number
 * and as a formatted label.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Static_AvailableWater_mm_per_100mm : HydrologyGridType_Static
{
    public HydrologyGridType_Static_AvailableWater_mm_per_100mm()
    {
            Title = "Available Water (mm/100mm)";
            GridUnits = "mm/100mm";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Available_Water-mm_100mm";
            TotalGridOperation=TotalGridOperation.Average;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // Unlike the holding-capacity grids, this does not multiply by bulk density. Only the
            // available-water fraction is converted from cm/cm.
            return soilWaterCharacteristics.AvailableWater.ConvertUnits("cm/cm", "mm/100mm");
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // Same conversion as the grid method, repeated so the label matches the mapped value.
            var  x = soilWaterCharacteristics.AvailableWater.ConvertUnits("cm/cm", "mm/100mm"); 
            // Formatted to two decimals with the unit text appended; for example, 12.345 becomes
            // "12.35 mm/100mm".
            return $"{x:0.00} mm/100mm";
        }

}
