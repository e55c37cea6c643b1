/*
 * Soil organic carbon, "SOC". It is flagged as a micronutrient and fed from OrganicCarbon fields.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_SOC : Nutrient
    {
        public Nutrient_SOC()
        {
            this.NutrientName = "Soil Organic Carbon";
            this.Abbrev = "SOC";
            this.MicroNutrient = true;
        }
    }
}
