/*
 * Fills the surface stoniness chart with four entries. Unlike most of the other charts it has no
 * dash entry and no link; code U covers both unknown and not applicable.
 */
using CropRecordsPCL.SoilSurvey;
namespace RenraTec.SoilSurvey
{
    public class SoilSurvey_Chart_Stone : SoilSurvey_Chart
    {
        protected override void Load()
        {
            ChartName = "Surface Stoniness";
            ChartDescription =
   "Rock fragments on the surface of a soil or those protruding above ground have important effects on soil use " +
   "and management. The limitations they impose are related to their number, size, and spacing at the surface.";
            // Entries run from no stones to the most stones, with U last.
            entries.Add(new SoilSurvey_Chart_Entry("N", "None", "The soil surface is nonstony."));
            entries.Add(new SoilSurvey_Chart_Entry("S", "Slightly stony", "The soil surface is slightly to moderately stony."));
            entries.Add(new SoilSurvey_Chart_Entry("V", "Very Stony", "The soil surface is very to excessively stony."));
            entries.Add(new SoilSurvey_Chart_Entry("U", "Unknown", "The soil surface stoniness is either unknown or not applicable.."));
        }
    }
}
