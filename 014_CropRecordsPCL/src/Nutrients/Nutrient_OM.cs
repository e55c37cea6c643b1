/*
 * Organic matter, "OM". It is not seeded into nutrient sets, so quantities of it are dropped.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_OM : Nutrient
    {
        public Nutrient_OM()
        {
            this.NutrientName = "OrganicMatter";
            this.Abbrev = "OM";
            this.MicroNutrient = false;
        }
    }
}
