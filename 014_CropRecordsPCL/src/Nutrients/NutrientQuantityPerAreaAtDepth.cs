/*
 * Groups a nutrient amount with the area and soil sample depth it applies to.
 */
using CropRecordsPCL.SampleDepths;

namespace CropRecordsPCL.Nutrients
{
    public class NutrientQuantityPerAreaAtDepth
    {
        public Nutrient Nutrient { get; }
        public Quantity Quantity { get; set; }
        public Area Area { get; set; }
        public SampleDepth SampleDepth { get; set; }
    }
}
