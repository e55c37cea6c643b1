/*
 * pH, a non-micronutrient that is not seeded into nutrient sets.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_pH : Nutrient
    {
        public Nutrient_pH()
        {
            this.NutrientName = "pH";
            this.Abbrev = "pH";
            this.MicroNutrient = false;
        }
    }
}
