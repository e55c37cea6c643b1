/*
 * Sets only the chart's name and description and adds no rows. Any lookup, for example of "40",
 * therefore returns an entry whose class is "40".
 */
using CropRecordsPCL.SoilSurvey;

namespace CropRecordsPCL.SoilSurvey
{
    public class SoilSurvey_Chart_ComponentPercent : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Percent of polygon occupied by the component";
            ChartDescription = "Percentage of the land area of the polygon which is occupied by the component";
        }
    }
}
