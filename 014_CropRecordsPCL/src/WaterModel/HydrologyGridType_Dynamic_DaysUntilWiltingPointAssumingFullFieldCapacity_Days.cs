/*
 * Sets up a dynamic days-until-wilting-point grid that is averaged across the grid. Its value
 * comes from soil water characteristics and a percent-available-water input, and the type is
 * flagged to use a percent-available-water date. The evapotranspiration hook returns 0.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_DaysUntilWiltingPointAssumingFullFieldCapacity_Days : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_DaysUntilWiltingPointAssumingFullFieldCapacity_Days()
    {
            Title = "Days until Wilting Point (days 1200mm)";
            GridUnits = "days";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Days_to_WP-1200";
            TotalGridOperation = TotalGridOperation.Average;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = true;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // Takes the gap between field capacity and wilting point, scales it by the percent
            // over 100 and by bulk density, then divides by 24 times the saturated conductivity.
            // For example, 50%, FC 0.30, WP 0.10, density 1.2 and conductivity 0.5 give
            // 0.5*0.2*1.2/12 = 0.01. A conductivity of 0 divides by zero, which in double
            // arithmetic gives infinity or NaN rather than an exception.
            return(percentAvailableWaterLKG / 100.0) * (soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) *
                   soilWaterCharacteristics.MatricBulkDensity / (soilWaterCharacteristics.SaturatedHydraulicConductivityFromProgram * 24);
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0; only the soil-based method above produces a value.
            return 0;
        }
}
