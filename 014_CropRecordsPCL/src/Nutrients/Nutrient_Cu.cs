/*
 * Copper, abbreviated "Cu" and flagged as a micronutrient.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Cu : Nutrient
    {
        public Nutrient_Cu()
        {
            this.NutrientName = "Copper";
            this.Abbrev = "Cu";
            this.MicroNutrient = true;
        }
    }
}
