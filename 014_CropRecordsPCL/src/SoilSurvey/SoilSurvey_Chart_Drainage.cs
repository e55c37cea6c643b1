/*
 * Fills the soil drainage class chart with its name, description, one reference link and eight
 * coded classes. The classes are added from the fastest to the slowest water removal and end with
 * a dash for profiles where drainage does not apply. Lookups go through the base chart, so each
 * code here resolves to its class label and long description.
 */
using CropRecordsPCL.SoilSurvey;
using System;
using System.Linq;

namespace CropRecordsPCL.SoilSurvey
{
    public class SoilSurvey_Chart_Drainage : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Soil Drainage Class";
            // Lookups compare codes exactly, so only the codes added below resolve to a class; any
            // other code gets the fallback entry.
            ChartDescription = "Indicates the type of drainage found within a soil profile. First used in SLC 3.0. Identical classes to drainage in SLC 1.0, but codes differ..";
            Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", " http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/drainage.html"));
            // Worked lookup: code "VR" returns "Very rapidly drained". The code "vr" does not
            // match, because the comparison is case-sensitive, and yields a fallback entry with
            // class "vr". The storage figures rise down the list: under 2.5 cm here, 2.5-4 cm for
            // R, 4-5 cm for W and 5-6 cm for MW.
            entries.Add(new SoilSurvey_Chart_Entry("VR", "Very rapidly drained", "Water is removed from the soil very rapidly in relation to supply. Excess water flows downward very rapidly if underlying material is pervious. There may be very rapid subsurface flow during heavy rainfall provided there is a steep gradient. Soils have very low available water storage capacity (usually less than 2.5 cm) within the control section and are usually coarse textured, or shallow, or both. Water source is precipitation."));
            entries.Add(new SoilSurvey_Chart_Entry("R", "Rapidly drained", "Water is removed from the soil rapidly in relation to supply. Excess water flows downward if underlying material is pervious. Subsurface flow may occur on steep gradients during heavy rainfall. Soils have low available water storage capacity (2.5-4 cm) within the control section, and are usually coarse textured, or shallow, or both. Water source is precipitation."));
            // The single letters W and R also appear in the horizon chart with other meanings.
            // Each chart keeps its own list, so the codes do not clash.
            entries.Add(new SoilSurvey_Chart_Entry("W", "Well drained", "Water is removed from the soil readily but not rapidly. Excess water flows downward readily into underlying pervious material or laterally as subsurface flow. Soils have intermediate available water storage capacity (4-5 cm) within the control section, and are generally intermediate in texture and depth. Water source is precipitation. On slopes subsurface flow may occur for short durations, but additions are equaled by losses."));
            entries.Add(new SoilSurvey_Chart_Entry("MW", "Moderately well drained", "Water is removed from the soil somewhat slowly in relation to supply. Excess water is removed somewhat slowly due to low perviousness, shallow water table, lack of gradient, or some combination of these. Soils have intermediate to high water storage capacity (5-6 cm) within the control section and are usually medium to fined textured. Precipitation is the dominant water source in medium to fine textured soils; precipitation and significant additions by subsurface flow are necessary in coarse textured soils."));
            // Classes I, P and VP give no storage range; their descriptions speak only of a wide
            // range, so no numeric value can be derived from them.
            entries.Add(new SoilSurvey_Chart_Entry("I", "Imperfectly drained", "Water is removed from the soil sufficiently slowly in relation to supply, to keep the soil wet for a significant part of the growing season. Excess water moves slowly downward if precipitation is the major supply. If subsurface water or groundwater, or both, is the main source, the flow rate may vary but the soil remains wet for a significant part of the growing season. Precipitation is the main source if available water storage capacity is high; contribution by subsurface flow or groundwater flow, or both, increases as available water storage capacity decreases. Soils have a wide range in available water supply, texture, and depth, and are gleyed phases of well drained subgroups."));
            entries.Add(new SoilSurvey_Chart_Entry("P", "Poorly drained", "Water is removed so slowly in relation to supply that the soil remains wet for a comparatively large part of the time the soil is not frozen. Excess water is evident in the soil for a large part of the time. Subsurface flow or groundwater flow, or both, in addition to precipitation are the main water sources; there may also be a perched water table, with precipitation exceeding evapotranspiration. Soils have a wide range in available water storage capacity, texture, and depth, and are gleyed subgroups, Gleysols, and Organic soils."));
            entries.Add(new SoilSurvey_Chart_Entry("VP", "Very poorly drained", "Water is removed from the soil so slowly that the water table remains at or on the surface for the greater part of the time the soil is not frozen. Excess water is present in the soil for the greater part of the time. Groundwater flow and subsurface flow are the major water sources. Precipitation is less important except where there is a perched water table with precipitation exceeding evapotranspiration. Soils have a wide range in available water storage capacity, texture, and depth, and are either Gleysolic or Organic."));
            // Returned only by the code-only lookup. The category lookup replaces a dash with a
            // generic entry whose description is "Not Applicable", so this rock and ice wording is
            // not shown there.
            entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", "Drainage not applicable (rock, ice, etc)"));
        }
    }
}
