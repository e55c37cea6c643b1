
/*
 * Grid subtype that also records which nutrient its values represent.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class NutrientGrid : Grid
{
    public Nutrients.Nutrient Nutrient { get; set; }
}
