/*
 * Holds legend and map image paths, each starting as an empty string rather than null.
 */
namespace DalbeZo.Views.Reports.ElnoRexPlantStandReportEditor
{
    public class ElnoRexCoverageImage
    {
        public string LegendImagePath { get; set; } = string.Empty;
        public string MapImagePath { get; set; } = string.Empty;
    }
}
