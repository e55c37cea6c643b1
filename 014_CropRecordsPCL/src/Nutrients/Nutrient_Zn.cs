/*
 * Zinc, abbreviated "Zn" and flagged as a micronutrient.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Zn : Nutrient
    {
        public Nutrient_Zn()
        {
            this.NutrientName = "Zinc";
            this.Abbrev = "Zn";
            this.MicroNutrient = true;
        }
    }
}
