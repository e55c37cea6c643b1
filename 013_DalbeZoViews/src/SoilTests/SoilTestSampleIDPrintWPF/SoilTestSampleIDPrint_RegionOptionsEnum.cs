/*
 * Region options for printing soil test sample IDs: knoll/midslope/depression, variable rate, or
 * both.
 */
namespace DalbeZo.Views.SoilTests.SoilTestSampleIDPrintWPF
{
    public enum SoilTestSampleIDPrint_RegionOptionsEnum
    {
        KnollMidslopeDepression,
        VariableRate,
        Both,
    }
}
