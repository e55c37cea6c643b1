/*
 * Divides a cloned copy of the yield map by its mean. Example: with a mean of 200, a 250 pixel
 * becomes 1.25.
 */
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public static class YieldMapGridNormalizer
{
    public static NormalizedYieldMapGrid Normalize(this YieldMapGrid yieldMapGrid)
    {
        double mean = GridMeanCalculator.GridMean(yieldMapGrid);

        return GridValueMultiplier.DivideValuesOfThisGridBy<NormalizedYieldMapGrid>(GridCloner.Clone<NormalizedYieldMapGrid>(yieldMapGrid), mean);
    }
}
