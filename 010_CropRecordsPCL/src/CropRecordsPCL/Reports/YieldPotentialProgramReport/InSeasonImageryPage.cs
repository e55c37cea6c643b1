/*
 * Holds the paths for an in-season imagery page: a legend, three satellite maps each with a
 * heading, a yield map, a Swat map and a biomass versus yield chart. All values start empty, and
 * ShowPage is inherited from BaseMapPage.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class InSeasonImageryPage : BaseMapPage
{
    public string InSeasonSatelliteImageryLegendPath { get; set; } = "";
    public string InSeasonSatelliteImageryMap1Path { get; set; } = "";
    public string InSeasonSatelliteImageryMap1Heading { get; set; } = "";
    public string InSeasonSatelliteImageryMap2Path { get; set; } = "";
    public string InSeasonSatelliteImageryMap2Heading { get; set; } = "";
    public string InSeasonSatelliteImageryMap3Path { get; set; } = "";
    public string InSeasonSatelliteImageryMap3Heading { get; set; } = "";

    public string YieldMapPath { get; set; } = "";
    public string SwatMapPath { get; set; } = "";
    public string FieldBiomassVsYieldByZoneChartPath { get; set; } = "";
}
