/*
 * Sodium, "Na". It is not seeded, so nutrient sets drop quantities of it.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Na : Nutrient
    {
        public Nutrient_Na()
        {
            this.NutrientName = "Sodium";
            this.Abbrev = "Na";
            this.MicroNutrient = true;
        }
    }
}
