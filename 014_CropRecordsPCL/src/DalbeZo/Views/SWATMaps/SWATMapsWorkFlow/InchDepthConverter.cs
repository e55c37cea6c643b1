/*
 * Turns a hydrology depth label into inches by exact, case-sensitive match, so "24 Inches Depth"
 * gives 24. Only the 12, 24, 36 and 48 labels are recognized, and any other text, including null,
 * returns 0.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public static class InchDepthConverter
    {
        public static int SelectedInchDepth(string selectedHydrologyDepthInInches)
        {
            if (selectedHydrologyDepthInInches == "12 Inches Depth")
            {
                return 12;
            }
            else if (selectedHydrologyDepthInInches == "24 Inches Depth")
            {
                return 24;
            }
            else if (selectedHydrologyDepthInInches == "36 Inches Depth")
            {
                return 36;
            }
            else if (selectedHydrologyDepthInInches == "48 Inches Depth")
            {
                return 48;
            }
            else
            {
                return 0;
            }
        }
    }
}
