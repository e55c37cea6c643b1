/*
 * Data holder for the ElnoRex summary page. Each heading pairs with the map of the same number.
 * YPPElnoRexSummaryCorrelationReport holds an image path like the others, even though its name has
 * no Path suffix.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

/// <summary>
/// Paths and headings for the ElnoRex summary page, filled by ElnoRexSummaryPage_Loader.
/// </summary>
public class ElnoRexSummaryPage : BaseMapPage
{
    public string YPPElnoRexSummaryLegendPath { get; set; } = "";

    public string YPPElnoRexSummaryMap1Path { get; set; } = "";
    /// <summary>
    /// Copied straight from the map image's Description, with no prefix.
    /// </summary>
    public string YPPElnoRexSummaryMap1Heading { get; set; } = "";
    public string YPPElnoRexSummaryMap2Path { get; set; } = "";
    public string YPPElnoRexSummaryMap2Heading { get; set; } = "";
    public string YPPElnoRexSummaryMap3Path { get; set; } = "";
    public string YPPElnoRexSummaryMap3Heading { get; set; } = "";
    public string YPPElnoRexSummaryElnoRexMapVsYieldPath { get; set; } = "";
    public string YPPElnoRexSummaryCorrelationReport { get; set; } = "";
}
