/*
 * Boron, abbreviated "B" and flagged as a micronutrient.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_B : Nutrient
    {
        public Nutrient_B()
        {
            this.NutrientName = "Boron";
            this.Abbrev = "B";
            this.MicroNutrient = true;
        }
    }
}
