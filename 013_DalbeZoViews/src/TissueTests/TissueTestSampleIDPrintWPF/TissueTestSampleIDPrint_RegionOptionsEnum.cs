/*
 * Region options for printing tissue test sample IDs: knoll/midslope/depression, variable rate, or
 * both.
 */
namespace DalbeZo.Views.TissueTests.TissueTestSampleIDPrintWPF
{
    public enum TissueTestSampleIDPrint_RegionOptionsEnum
    {
        KnollMidslopeDepression,
        VariableRate,
        Both,
    }
}
