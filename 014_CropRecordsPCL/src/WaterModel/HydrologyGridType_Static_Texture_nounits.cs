/*
 * Describes the soil texture class grid. Each cell value is the texture converted to a number
 * through the texture ratings helper. This grid sets no legend colour map, and its display string
 * is fixed text rather than a formatted number.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_Texture_nounits : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_Texture_nounits()
        {
            Title = "Texture Class (nounits)";
            GridUnits = "nounits";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Texture_Class-nounits";
            // Texture numbers are category codes, so layer totals keep only the first layer
            // instead of combining layers.
            TotalGridOperation = TotalGridOperation.FirstLayerOnly;
            UsesPercentAvailableWaterDate = false;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            return (HydrologyTextureTypeRatings.ConvertTextureTypeToNumber(soilWaterCharacteristics.Texture));
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            return "Not A Number";
        }
    }
}
