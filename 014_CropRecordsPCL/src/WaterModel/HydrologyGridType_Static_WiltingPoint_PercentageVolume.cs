/*
 * Describes the wilting point grid in percent by volume: the soil's wilting point fraction times
 * 100, averaged across layers. The numeric value and the display string use the same scaling.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_WiltingPoint_PercentageVolume : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_WiltingPoint_PercentageVolume()
        {
            Title = "Wilting Point (%Vol)";
            GridUnits = "%Vol";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "WiltingPoint-%Vol";
            TotalGridOperation = TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // A wilting point fraction of 0.12 becomes 12, which displays as "12.00 %Vol".
            return (soilWaterCharacteristics.WiltingPoint * 100);
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            return "" + string.Format("{0:0.00} %Vol", (soilWaterCharacteristics.WiltingPoint * 100));
        }
    }
}
