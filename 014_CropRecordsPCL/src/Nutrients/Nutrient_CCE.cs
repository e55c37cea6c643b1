/*
 * Calcium carbonate equivalency, "CCE". It is flagged as a micronutrient, so it is listed after
 * the grade.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_CCE : Nutrient
    {
        public Nutrient_CCE()
        {
            this.NutrientName = "Calcium Carbonate Equivalency";
            this.Abbrev = "CCE";
            this.MicroNutrient = true;
        }

    }
}
