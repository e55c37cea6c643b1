/*
 * Describes the grid of available water as a percentage at a day. It is the only static grid here
 * that flags use of the percent-available-water date. Its cell value is derived from the
 * available-water argument passed in, not from the soil record alone.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage()
        {
            Title = "Percentage Available Water at Day (%)";
            GridUnits = "%";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Percentage_Available_Water_at_Day-%";
            TotalGridOperation = TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = true;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // Divides the available-water argument by the span between field capacity and wilting
            // point, then multiplies by matric bulk density. With 30, 0.30, 0.10 and 1.5 this
            // gives 30 / 0.20 * 1.5 = 225. If field capacity equals wilting point, the double
            // division gives infinity or NaN.
            return (percentAvailableWaterLKG / (soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) * soilWaterCharacteristics.MatricBulkDensity);
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            return "" + string.Format("{0:0.00} %Vol", soilWaterCharacteristics.WiltingPoint * 100);

        }
    }
}
