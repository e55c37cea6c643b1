/*
 * Describes the real field capacity grid in percent: the span between field capacity and wilting
 * point, averaged across layers. The numeric cell value and the two-decimal display string both
 * compute that difference times 100.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_RealCapacityOfField_Percentage : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_RealCapacityOfField_Percentage()
        {
            Title = "Real Capacity of field (%)";
            GridUnits = "%";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Real_Capacity_of_field-%";
            TotalGridOperation = TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // Field capacity 0.30 and wilting point 0.12 give (0.30 - 0.12) * 100 = 18. A wilting
            // point above field capacity yields a negative value.
            return ((soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) * 100);
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            return "" + string.Format("{0:0.00} %", ((soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) * 100));
        }
    }
}
