/*
 * Fills the parent-material chemistry chart with its name, description, one reference link and
 * eight coded rows, running from undifferentiated through the acidity, calcareousness and salinity
 * classes.
 */
using CropRecordsPCL.SoilSurvey;
using System;

namespace CropRecordsPCL.SoilSurvey
{
    public class SoilSurvey_Chart_Chem : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "PMCHEM1";
            ChartDescription = "The chemical composition class of the upper layer parent material.";
            Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/pmchem1.html"));
            // These rows carry no category, so the code-only lookup finds them; the category
            // lookup matches them only when given an empty category.
            entries.Add(new SoilSurvey_Chart_Entry("UD", "Undifferentiated", "Undifferentiated acidity and/or calcareousness"));
            entries.Add(new SoilSurvey_Chart_Entry("EA", "Extremely / Strongly Acidic", "pH < 5.6"));
            entries.Add(new SoilSurvey_Chart_Entry("AN", "Medium Acid to Neutral", "pH 5.6 - 7.4"));
            entries.Add(new SoilSurvey_Chart_Entry("WC", "Weakly Calcareous", "< 6 CaCO3 equivalent (%)"));
            entries.Add(new SoilSurvey_Chart_Entry("VC", "Moderately / Very Strongly Calcareous", "6 - 40 CaCO3 equivalent (%)"));
            entries.Add(new SoilSurvey_Chart_Entry("EC", "Extremely Calcareous", "> 40 CaCO3 equivalent (%)"));
            entries.Add(new SoilSurvey_Chart_Entry("SA", "Calcareous and Saline", "Calcareous and Saline"));
            // Reached only through the code-only lookup, because the category lookup answers a
            // dash with its own N/A entry.
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
        }
    }
}
