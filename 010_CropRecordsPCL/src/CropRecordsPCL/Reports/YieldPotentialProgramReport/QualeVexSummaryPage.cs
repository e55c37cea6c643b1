namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

/// <summary>
/// Paths for the QualeVex summary page: three seasonal maps with a shared legend, plus the
/// storage deficit map with its own legend, and a moisture-needed image.
/// </summary>
public class QualeVexSummaryPage : BaseMapPage
{
    public string QualeVexSummaryLegendPath { get; set; } = "";
    public string QualeVexSummarySpringMapPath { get; set; } = "";
    public string QualeVexSummaryHarvestMapPath { get; set; } = "";
    public string QualeVexSummaryEndOfSeasonMapPath { get; set; } = "";

    public string QualeVexStorageDeficitMapLegendPath { get; set; } = "";
    public string QualeVexStorageDeficitMapPath { get; set; } = "";

    public string QualeVexMoistureNeededToReachFieldCapacityPath { get; set; } = "";
}
