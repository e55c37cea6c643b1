/*
 * Iron, abbreviated "Fe" and flagged as a micronutrient.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Fe : Nutrient
    {
        public Nutrient_Fe()
        {
            this.NutrientName = "Iron";
            this.Abbrev = "Fe";
            this.MicroNutrient = true;
        }
    }
}
