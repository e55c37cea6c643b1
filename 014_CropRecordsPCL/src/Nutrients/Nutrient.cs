/*
 * Base type for nutrients. Subclasses set the name, abbreviation and micronutrient flag, and may
 * override formatting.
 */
namespace CropRecordsPCL.Nutrients
{
    public abstract class Nutrient
    {
        public string NutrientName { get; protected set; } = "Unknown";
        public string Abbrev { get; protected set; } = "Unknown";
        public bool MicroNutrient { get; protected set; }

        /// <summary>
        /// Rounds to at most one decimal place: 12.36 gives "12.4" and 5.0 gives "5".
        /// </summary>
        public virtual string FormatedDecimalPlaces(double quantity)
        {
            return quantity.ToString("0.#");
        }
    }
}
