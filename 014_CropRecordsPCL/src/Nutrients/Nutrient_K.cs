/*
 * Potassium, "K", which fills the third position of the grade.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_K : Nutrient
    {
        public Nutrient_K()
        {
            this.NutrientName = "Potassium";
            this.Abbrev = "K";
            this.MicroNutrient = false;
        }
    }
}
