/*
 * Manganese, abbreviated "Mn" and flagged as a micronutrient when formatted.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Mn : Nutrient
    {
        public Nutrient_Mn()
        {
            this.NutrientName = "Manganese";
            this.Abbrev = "Mn";
            this.MicroNutrient = true;
        }
    }
}
