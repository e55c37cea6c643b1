/*
 * Fills the slope-gradient chart. Load sets its name and description and appends seven entries to
 * the inherited entries list, each with a one-character code, a short label and a gradient range
 * in percent.
 */
using CropRecordsPCL.SoilSurvey;
namespace RenraTec.SoilSurvey
{
    public class SoilSurvey_Chart_Slope : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Slope Gradient";
            ChartDescription =
   "SLOPE contains categorized slope gradient (in percent) of polygon components for the low end of range";
            // Entries are added from flattest to steepest, so list order follows the gradient
            // ranges.
            entries.Add(new SoilSurvey_Chart_Entry("A", "Little or none", "Little or no slope: 0 - 3 % gradient."));
            entries.Add(new SoilSurvey_Chart_Entry("B", "Gentle", "Gentle slopes: 4 - 9 % gradient."));
            entries.Add(new SoilSurvey_Chart_Entry("C", "Moderate", "Moderate slopes: 10 - 15 % gradient."));
            entries.Add(new SoilSurvey_Chart_Entry("D", "Steep", "Steep slopes: 16 - 30 % gradient."));
            entries.Add(new SoilSurvey_Chart_Entry("E", "Extremely steep", "Extremely steep slopes: 31 - 60% gradient."));
            entries.Add(new SoilSurvey_Chart_Entry("F", "Excessively steep", "Excessively steep slopes: > 60% gradient."));
            // The dash code covers water, where no slope applies.
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", "Not applicable (water)"));
        }
    }
}
