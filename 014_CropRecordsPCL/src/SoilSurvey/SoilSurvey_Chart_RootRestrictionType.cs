/*
 * Fills a lookup chart of two-letter codes for the kind of layer that restricts root growth, such
 * as a solonetzic B horizon, a saline layer, compact till, bedrock or a frozen horizon. Load sets
 * the name, description and one link, then adds the codes from UN to "-".
 */
using System;

namespace CropRecordsPCL.SoilSurvey
{
    /// <summary>
    /// http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/restr_type.html
    /// </summary>
    public class SoilSurvey_Chart_RootRestrictionType : SoilSurvey_Chart
    {
        protected override void Load()
        {
			ChartName = "Type of Root Restricting Layer";
			ChartDescription = "Indicates the type of soil in the root restricting layer.";
			Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/restr_type.html"));

			entries.Add(new SoilSurvey_Chart_Entry("UN", "Undifferentiated", "Undifferentiated"));
			entries.Add(new SoilSurvey_Chart_Entry("BN", "Solonetzic", "Solonetzic B horizon"));
			// The salinity threshold exists only as text in the definition; the chart does not
			// hold it as a number.
			entries.Add(new SoilSurvey_Chart_Entry("SA", "Salinity", "Salinity (conductivity > 4 dS/m)"));
			entries.Add(new SoilSurvey_Chart_Entry("CT", "Compact Till", "Compact (Basal) Till"));
			entries.Add(new SoilSurvey_Chart_Entry("OR", "Ortstein", "Ortstein horizon"));
			entries.Add(new SoilSurvey_Chart_Entry("FP", "Fragipan", "Fragipan"));
			entries.Add(new SoilSurvey_Chart_Entry("LI", "Lithic", "Lithic(consolidated bedrock)"));
			entries.Add(new SoilSurvey_Chart_Entry("CR", "Cryic", "Cryic (frozen) horizon"));
			entries.Add(new SoilSurvey_Chart_Entry("DU", "Duric", "Duric horizon"));
			entries.Add(new SoilSurvey_Chart_Entry("PL", "Placic", "Placic horizon"));
			// The "-" entry marks not applicable and has an empty definition.
			entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
		}
    }
}
