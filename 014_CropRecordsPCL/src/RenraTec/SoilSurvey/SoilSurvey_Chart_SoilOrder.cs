/*
 * Fills the soil order chart with ten order codes plus a dash for not applicable, and adds one
 * reference link as a pair of source name and address.
 */
using System;
using CropRecordsPCL.SoilSurvey;

namespace RenraTec.SoilSurvey
{
    public class SoilSurvey_Chart_SoilOrder : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Soil Order (3rd Edition)";
            ChartDescription =
   "Identifies the soil order according to the Canadian System of Soil Classification 3rd edition.";
            // The first tuple item is the source name and the second is its address.
            Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada",
                "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/order3.html"));
            // The labels, such as Chernozemic, are spelled the same as the order names
            // SoilSurvey_VRZone_Manager.VRZoneFromSoilOrderAndSubGroup switches on. Brunisolic,
            // Cryosolic and Podzolic have no case there and get an empty zone string.
            entries.Add(new SoilSurvey_Chart_Entry("BR", "Brunisolic", "Brunisolic"));
            entries.Add(new SoilSurvey_Chart_Entry("CH", "Chernozemic", "Chernozemic"));
            entries.Add(new SoilSurvey_Chart_Entry("CY", "Cryosolic", "Cryosolic"));
            entries.Add(new SoilSurvey_Chart_Entry("GL", "Gleysolic", "Gleysolic"));
            entries.Add(new SoilSurvey_Chart_Entry("LU", "Luvisolic", "Luvisolic"));
            entries.Add(new SoilSurvey_Chart_Entry("OR", "Organic", "Organic"));
            entries.Add(new SoilSurvey_Chart_Entry("PZ", "Podzolic", "Podzolic"));
            entries.Add(new SoilSurvey_Chart_Entry("RG", "Regosolic", "Regosolic"));
            entries.Add(new SoilSurvey_Chart_Entry("SZ", "Solonetzic", "Solonetzic"));
            entries.Add(new SoilSurvey_Chart_Entry("VE", "Vertisolic", "Vertisolic"));
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
        }
    }
}
