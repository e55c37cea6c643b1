/*
 * Fills the soil great group chart with thirty-one coded entries plus a dash for not applicable.
 * The entries are grouped by soil order in the same sequence as the SoilSurvey_Chart_SoilOrder
 * entries.
 */
using CropRecordsPCL.SoilSurvey;
namespace RenraTec.SoilSurvey
{
    public class SoilSurvey_Chart_SoilGreatGroup : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Soil Great Group (3rd Edition)";
            ChartDescription =
   "Identifies the soil great group according to the Canadian System of Soil Classification 3rd edition";
            // For every coded entry the label and description are the same text. MB, SB and DYB
            // have no case in SoilSurvey_SoilName_Manager.LookupLGGroup, so a soil name ending in
            // one of them is left unexpanded there.
            entries.Add(new SoilSurvey_Chart_Entry("MB", "Melanic Brunisol", "Melanic Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("EB", "Eutric Brunisol", "Eutric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("SB", "Sombric Brunisol", "Sombric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("DYB", "Dystric Brunisol", "Dystric Brunisol"));
            entries.Add(new SoilSurvey_Chart_Entry("BC", "Brown Chernozem", "Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("DBC", "Dark Brown Chernozem", "Dark Brown Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("BLC", "Black Chernozem", "Black Chernozem"));
            entries.Add(new SoilSurvey_Chart_Entry("DGC", "Dark Gray Chernozem", "Dark Gray Chernozem"));
            // None of the three Cryosol codes appear in SoilSurvey_SoilName_Manager.LookupLGGroup
            // either.
            entries.Add(new SoilSurvey_Chart_Entry("TC", "Turbic Cryosol", "Turbic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("SC", "Static Cryosol", "Static Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("OC", "Organic Cryosol", "Organic Cryosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HG", "Humic Gleysol", "Humic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("G", "Gleysol", "Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("LG", "Luvic Gleysol", "Luvic Gleysol"));
            entries.Add(new SoilSurvey_Chart_Entry("GBL", "Gray Brown Luvisol", "Gray Brown Luvisol"));
            // GL means Gray Luvisol in this chart but Gleysolic in the soil order chart, so a code
            // only has meaning together with the chart it came from.
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Gray Luvisol", "Gray Luvisol"));
            entries.Add(new SoilSurvey_Chart_Entry("F", "Fibrisol", "Fibrisol"));
            entries.Add(new SoilSurvey_Chart_Entry("M", "Mesisol", "Mesisol"));
            entries.Add(new SoilSurvey_Chart_Entry("H", "Humisol", "Humisol"));
            entries.Add(new SoilSurvey_Chart_Entry("FO", "Folisol", "Folisol"));
            // The Podzol codes, like VSZ and HV further down, have no case in
            // SoilSurvey_SoilName_Manager.LookupLGGroup.
            entries.Add(new SoilSurvey_Chart_Entry("HP", "Humic Podzol", "Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("FHP", "Ferro-Humic Podzol", "Ferro-Humic Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("HFP", "Humo-Ferric Podzol", "Humo-Ferric Podzol"));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Regosol", "Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("HR", "Humic Regosol", "Humic Regosol"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Solonetz", "Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("SS", "Solodized Solonetz", "Solodized Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("SO", "Solod", "Solod"));
            entries.Add(new SoilSurvey_Chart_Entry("VSZ", "Vertic Solonetz", "Vertic Solonetz"));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Vertisol", "Vertisol"));
            entries.Add(new SoilSurvey_Chart_Entry("HV", "Humic Vertisol", "Humic Vertisol"));
            // Listed after all real codes; its N/A label and empty description match the dash
            // entry in the soil order chart.
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
        }
    }
}
