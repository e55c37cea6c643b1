/*
 * Sulphur, "S", which fills the fourth position of the grade.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_S : Nutrient
    {
        public Nutrient_S()
        {
            this.NutrientName = "Sulphur";
            this.Abbrev = "S";
            this.MicroNutrient = false;
        }
    }
}
