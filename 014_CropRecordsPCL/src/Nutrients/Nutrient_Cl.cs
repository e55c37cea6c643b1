/*
 * Chloride, "Cl". It is not in the seeded nutrient list, so sets ignore quantities of it.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Cl : Nutrient
    {
        public Nutrient_Cl()
        {
            this.NutrientName = "Chloride";
            this.Abbrev = "Cl";
            this.MicroNutrient = true;
        }
    }
}
