/*
 * Sets up the dynamic "300mm" days-until-wilting-point grid, averaged across the grid. It uses the
 * same soil-based formula as the 1200mm type, but the result is a quarter of that value. The
 * evapotranspiration hook returns 0.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_DaysUntilWiltingPoint_300mm_Days : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_DaysUntilWiltingPoint_300mm_Days()
    {
            Title = "Days until Wilting Point (days 300mm)";
            GridUnits = "days";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Days_to_WP-300";
            TotalGridOperation = TotalGridOperation.Average;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = true;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG,
            double percentWaterUsedPerDay)
        {
            // This is the 1200mm formula divided by 4. With 50%, FC 0.30, WP 0.10, density 1.2 and
            // conductivity 0.5, the result is 0.01/4 = 0.0025. A conductivity of 0 again gives
            // infinity or NaN.
            return (percentAvailableWaterLKG / 100.0) * (soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) *
                   soilWaterCharacteristics.MatricBulkDensity / (soilWaterCharacteristics.SaturatedHydraulicConductivityFromProgram * 24)/4;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 for every evapotranspiration input.
            return 0;
        }
}
