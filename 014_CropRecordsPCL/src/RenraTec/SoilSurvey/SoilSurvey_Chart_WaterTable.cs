/*
 * Fills the water table chart with five presence codes and a dash, plus one reference link.
 */
using System;
using CropRecordsPCL.SoilSurvey;

namespace RenraTec.SoilSurvey
{
    public class SoilSurvey_Chart_WaterTable : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Water Table Characteristics";
            ChartDescription =
   "Indicates the presence of a water table at a depth of 100cm, and identifies its temporal characteristics.";
            Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada",
                "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/watertbl.html"));
            // Every code starting with Y means the water table is present at some time and differs
            // only in when; NO means it is never present.
            entries.Add(new SoilSurvey_Chart_Entry("YB", "Always", "The water table is always present in the soil"));
            entries.Add(new SoilSurvey_Chart_Entry("YG", "Growing Season", "The water table is present in the soil during the growing season"));
            entries.Add(new SoilSurvey_Chart_Entry("YN", "Non-Growing Season", "The water table is present in the soil during the non growing season"));
            entries.Add(new SoilSurvey_Chart_Entry("YU", "Unspecified period", "The water table is present in the soil during an unspecified period"));
            entries.Add(new SoilSurvey_Chart_Entry("NO", "Never", "The water table is not present in the soil at any time"));
            // Unlike the soil order and great group charts, this dash entry repeats N/A as its
            // description instead of leaving it empty.
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", "N/A"));
        }
    }
}
