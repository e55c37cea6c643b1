/*
 * Linear interpolation of sand, clay or organic matter for one hydrology row from two anchor rows
 * in the same list, used by the CANSIS auto-complete to fill the rows between its two ends. The
 * three static methods do the same arithmetic on different properties: low value + (high value -
 * low value) / (high - low) * (position - low).
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{

    public class HydrologyRows_Interpolation
    {


        public static double CalcSandInterpolatedValue(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            int lowPosition,
            int highPosition,
            int calculateForThisPosition)
        {
            int totalPositions = highPosition - lowPosition;
            // When either end is null the slope keeps 10000.0, so a null high value with a
            // non-null low value returns low + 10000 * (position - low).
            double slope = 10000.0;

            if (HydrologyRows[highPosition].Sand != null)
            {
                if (HydrologyRows[lowPosition].Sand != null)
                {
                    double? difference = HydrologyRows[highPosition].Sand - HydrologyRows[lowPosition].Sand;
                    // The division is done in double, so equal low and high indexes give infinity
                    // or NaN instead of throwing. Positions outside the low to high range are
                    // extrapolated along the same line.
                    slope = difference.Value / totalPositions;
                }
            }


            // A null low value returns 1000 whatever the high value is.
            double interpolatedValue = 1000;
            if (HydrologyRows[lowPosition].Sand != null)
            {
                interpolatedValue = (double)HydrologyRows[lowPosition].Sand + (slope * (calculateForThisPosition - lowPosition));
            }
            return interpolatedValue;
        }

        public static double CalcClayInterpolatedValue(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            int low,
            int high,
            int position)
        {

            int totalPositions = high - low;
            double slope = 10000.0;

            if (HydrologyRows[high].Clay != null)
            {
                if (HydrologyRows[low].Clay != null)
                {
                    double? difference = HydrologyRows[high].Clay - HydrologyRows[low].Clay;
                    slope = difference.Value / totalPositions;
                }
            }


            double interpolatedValue = 1000;
            if (HydrologyRows[low].Clay != null)
            {
                interpolatedValue = (double)HydrologyRows[low].Clay + (slope * (position - low));
            }
            return interpolatedValue;
        }

        public static double CalcOrganicMatterInterpolatedValue(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            int low,
            int high,
            int position)
        {

            int totalPositions =  high - low ;
            double slope = 10000.0;

            if (HydrologyRows[high].OrganicMatter != null)
            {
                if (HydrologyRows[low].OrganicMatter != null)
                {
                    double? difference = HydrologyRows[high].OrganicMatter - HydrologyRows[low].OrganicMatter;
                    slope = difference.Value / totalPositions;
                }
            }


            double interpolatedValue = 1000;
            if (HydrologyRows[low].OrganicMatter != null)
            {
                interpolatedValue = (double)HydrologyRows[low].OrganicMatter + (slope * (position - low));
            }
            return interpolatedValue;
        }
    }
}
