/*
 * Phosphorus, "P", which fills the second position of the grade text.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_P : Nutrient
    {
        public Nutrient_P()
        {
            this.NutrientName = "Phosphorus";
            this.Abbrev = "P";
            this.MicroNutrient = false;
        }
    }
}
