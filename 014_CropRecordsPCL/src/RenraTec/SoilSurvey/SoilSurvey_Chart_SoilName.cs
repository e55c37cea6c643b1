/*
 * Load gives the Soil Name chart its name and long description and touches neither Links nor
 * entries, unlike the other charts, which add coded entries.
 */
using CropRecordsPCL.SoilSurvey;
namespace RenraTec.SoilSurvey
{
    public class SoilSurvey_Chart_SoilName : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Soil Name";
            // One literal string with no line breaks, unlike the descriptions split across
            // concatenated literals elsewhere.
            ChartDescription =
                "The Soil Name is the broadest form of soil taxonomy classification used to identify a soil type based on its pedogenesis, physical properties, and chemical properties. Each property described in the component (parent material, texture, pH, etc.) is a factor in classifying this soil under its Soil Name. This can be used to relate soils in different regions that share the same soil forming processes and physical and chemical properties";
            // no chart entries
        }
    }
}
