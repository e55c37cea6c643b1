/*
 * Sets only the chart's name and description and adds no rows, so every lookup returns an entry
 * that echoes the code.
 */
using CropRecordsPCL.SoilSurvey;

namespace CropRecordsPCL.SoilSurvey
{
    public class SoilSurvey_Chart_ComponentNumber : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Component Number";
            ChartDescription = "A number that uniquely identifies a constituent part of a polygon";
        }
    }
}
