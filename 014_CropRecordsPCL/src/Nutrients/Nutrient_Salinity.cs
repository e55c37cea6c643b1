/*
 * Salinity, used as both name and abbreviation. It is not in the seeded nutrient list.
 */
namespace CropRecordsPCL.Nutrients
{
    public class Nutrient_Salinity : Nutrient
    {
        public Nutrient_Salinity()
        {
            this.NutrientName = "Salinity";
            this.Abbrev = "Salinity";
            this.MicroNutrient = false;
        }
    }
}
