/*
 * Describes the matric bulk density grid. The constructor sets the title, units, file name and
 * rainbow colour map, and marks layer totals as averaged. Each cell takes the soil's matric bulk
 * density unchanged, in g/cm3, both for the numeric grid and for the display string.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_MatricBulkDensity_g_per_cm3 : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_MatricBulkDensity_g_per_cm3()
        {
            Title = "Matric Bulk Density (g/cm^3)";
            GridUnits = "g/cm3";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Matric_Bulk_Density-g_cm3";
            TotalGridOperation = TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Rainbow;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            return soilWaterCharacteristics.MatricBulkDensity; //‘g/cm3’
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // The value is formatted to two decimals, so a density of 1.456 shows as "1.46 g/cm3".
            return "" + string.Format("{0:0.00} g/cm3", soilWaterCharacteristics.MatricBulkDensity);
        }
    }
}
