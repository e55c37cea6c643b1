/*
 * Sets up a static standard grid showing available water directly in cm/cm, averaged across the
 * grid. No unit conversion and no bulk-density factor are applied.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Static_AvailableWater_cm_per_cm : HydrologyGridType_Static
{
    public HydrologyGridType_Static_AvailableWater_cm_per_cm()
    {
            Title = "Available Water (cm/cm)";
            GridUnits = "cm/cm";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Available_Water-cm_cm";
            TotalGridOperation=TotalGridOperation.Average;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // Passes the stored available-water value through unchanged; the percent and rate
            // arguments are not part of the result.
            return soilWaterCharacteristics.AvailableWater ;
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // Same value as the grid method, so both always agree.
            var  x = soilWaterCharacteristics.AvailableWater;
            // Two decimal places; for example, 0.1234 is shown as "0.12 cm/cm".
            return $"{x:0.00} cm/cm";
        }
}
