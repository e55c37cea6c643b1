/*
 * Holds the Swat map page's legend, map, heading and variability chart paths. Load leaves
 * SwatMapHeading unset.
 */
namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class SwatMapPage : BaseMapPage
{
    public string SwatMapLegendPath { get; set; } = "";
    public string SwatMapPath { get; set; } = "";
    public string SwatMapHeading { get; set; } = "smh1";

    public string YieldVariabilityByZoneMapPath { get; set; } = "";
}
