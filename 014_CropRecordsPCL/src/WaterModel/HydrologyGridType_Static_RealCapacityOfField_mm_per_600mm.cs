/*
 * Describes the real field capacity grid with per-600mm units. Its cell value is the same field
 * capacity minus wilting point, times 100, as the percentage variant. Here, though, layer values
 * are summed rather than averaged, and the grid is written under its own file name.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_RealCapacityOfField_mm_per_600mm : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_RealCapacityOfField_mm_per_600mm()
        {
            Title = "Real Capacity of field (mm)";
            GridUnits = "mm/600mm";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Real_Capacity_of_field-mm";
            // Because layers are summed, each layer's difference adds into the total, so two
            // layers of 18 give 36.
            TotalGridOperation = TotalGridOperation.Sum;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            return (soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) * 100;
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            return "" + string.Format("{0:0.00} %", ((soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) * 100));
        }

    }
}
