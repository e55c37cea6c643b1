/*
 * Pairs a nutrient set with the area unit it is measured per, which is acres unless set otherwise.
 */
namespace CropRecordsPCL.Nutrients
{
    public class NutrientQuantitySetPerArea
    {
        public NutrientQuantitySet NutrientQuantitySet { get; set; }
        public AreaUOM AreaUOM { get; set; } = new AreaUOMAcre();
    }
}
