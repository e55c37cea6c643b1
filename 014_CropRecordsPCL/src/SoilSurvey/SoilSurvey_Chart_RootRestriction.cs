/*
 * Fills a lookup chart for the field naming which soil layer, if any, restricts root growth. Codes
 * are the strings "0" to "9" plus "-". "0" means no restricting layer, "1" to "9" give the
 * restricting layer's position counted from the top, and "-" marks not applicable. Load sets the
 * name, description and one link, then adds the entries in numeric order.
 */
using System;

namespace CropRecordsPCL.SoilSurvey
{
    /// <summary>
    /// http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/rootrestri.html
    /// </summary>
    public class SoilSurvey_Chart_RootRestriction : SoilSurvey_Chart
    {
        protected override void Load()
        {
			ChartName = "Soil layer that restricts root growth";
			// The description escapes its quote marks with \" and states that a layer number can
			// be joined to the LAYER_NO field it names.
			ChartDescription = "Indicates the soil layer that restricts root growth. \" - \" indicates \"not applicable\". Layers are numbered 0 if no restricting layer is present. Numbers 1-9 indicate that the layer is restrictive and this number can be linked to the LAYER_NO field in the SLT.";
			Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/rootrestri.html"));

			// Codes are stored as strings, not integers, so a lookup must use "0" rather than 0.
			// Only single digits exist, so a tenth layer has no code.
			entries.Add(new SoilSurvey_Chart_Entry("0", "None", "The growth of plant roots is not restricted by any soil layer"));
			entries.Add(new SoilSurvey_Chart_Entry("1", "First Layer", "The growth of plant roots is restricted by the first (uppermost) layer"));
			entries.Add(new SoilSurvey_Chart_Entry("2", "Second layer", "The growth of plant roots is restricted by the second layer"));
			entries.Add(new SoilSurvey_Chart_Entry("3", "Third layer", "The growth of plant roots is restricted by the third layer"));
			entries.Add(new SoilSurvey_Chart_Entry("4", "Fourth layer", "The growth of plant roots is restricted by the fourth layer"));
			entries.Add(new SoilSurvey_Chart_Entry("5", "Fifth layer", "The growth of plant roots is restricted by the fifth layer"));
			entries.Add(new SoilSurvey_Chart_Entry("6", "Sixth layer", "The growth of plant roots is restricted by the sixth layer"));
			entries.Add(new SoilSurvey_Chart_Entry("7", "Seventh layer", "The growth of plant roots is restricted by the seventh layer"));
			entries.Add(new SoilSurvey_Chart_Entry("8", "Eighth layer", "The growth of plant roots is restricted by the eighth layer"));
			entries.Add(new SoilSurvey_Chart_Entry("9", "Ninth layer", "The growth of plant roots is restricted by the ninth layer"));
			// Unlike the "-" entries in the other charts here, this one has a definition, which
			// gives rock and ice as examples.
			entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", "Non-Applicable (ie rock, ice)"));

		}
    }
}
