/*
 * Nitrogen, "N", which fills the first position of the grade.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_N : Nutrient
    {
        public Nutrient_N()
        {
            this.NutrientName = "Nitrogen";
            this.Abbrev = "N";
            this.MicroNutrient = false;
        }
    }
}
