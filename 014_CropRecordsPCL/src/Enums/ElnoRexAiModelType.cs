/*
 * AI model kinds with explicit values, so the default is PlantStand (0), not Unset.
 */
namespace CropRecordsPCL.Enums;
public enum ElnoRexAiModelType
{
    PlantStand = 0,
    CropAndWeeds = 1,
    NarrowLeaf = 2,
    Unset = 3
}
