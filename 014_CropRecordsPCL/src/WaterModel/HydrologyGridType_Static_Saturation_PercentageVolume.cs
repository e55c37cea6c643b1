/*
 * Describes the saturation grid in percent by volume: the soil's saturation fraction times 100,
 * averaged across layers. The numeric value and the display string use the same scaling.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_Saturation_PercentageVolume : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_Saturation_PercentageVolume()
        {
            Title = "Saturation (%Vol)";
            GridUnits = "%Vol";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Saturation-%Vol";
            TotalGridOperation = TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // A saturation fraction of 0.45 becomes 45, which displays as "45.00 %Vol".
            return (soilWaterCharacteristics.Saturation * 100);
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            return "" + string.Format("{0:0.00} %Vol", (soilWaterCharacteristics.Saturation * 100));
        }

    }
}
