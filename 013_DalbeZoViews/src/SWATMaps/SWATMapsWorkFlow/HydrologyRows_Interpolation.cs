namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{

    public class HydrologyRows_Interpolation
    {


        /// <summary>
        /// Returns the value at calculateForThisPosition on the straight line from lowPosition to
        /// highPosition; highPosition must differ from lowPosition.
        /// </summary>
        public static double CalcSandInterpolatedValue(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            int lowPosition,
            int highPosition,
            int calculateForThisPosition)
        {
            int totalPositions = highPosition - lowPosition;
            // With a null endpoint the slope stays 10000, which gives an out-of-range result that
            // the caller's clamping then pulls back to the range limit.
            double address1 = 10000.0;

            if (HydrologyRows[highPosition].Sand != null)
            {
                if (HydrologyRows[lowPosition].Sand != null)
                {
                    double? num = HydrologyRows[highPosition].Sand - HydrologyRows[lowPosition].Sand;
                    address1 = (double)num.Value / (double)totalPositions;
                }
            }


            // A null low value returns 1000 untouched by slope, which clamping then caps at the
            // upper limit.
            double address2 = 1000;
            if (HydrologyRows[lowPosition].Sand != null)
            {
                address2 = (double)HydrologyRows[lowPosition].Sand + (address1 * (calculateForThisPosition - lowPosition));
            }
            return address2;
        }

        public static double CalcClayInterpolatedValue(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            int low,
            int high,
            int position)
        {

            int totalPositions = high - low;
            // Same sentinel scheme as for sand: slope 10000 if either endpoint is null, 1000 if
            // the low endpoint is null.
            double address1 = 10000.0;

            if (HydrologyRows[high].Clay != null)
            {
                if (HydrologyRows[low].Clay != null)
                {
                    double? num = HydrologyRows[high].Clay - HydrologyRows[low].Clay;
                    address1 = (double)num.Value / (double)totalPositions;
                }
            }


            double address2 = 1000;
            if (HydrologyRows[low].Clay != null)
            {
                address2 = (double)HydrologyRows[low].Clay + (address1 * (position - low));
            }
            return address2;
        }

        public static double CalcOrganicMatterInterpolatedValue(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            int low,
            int high,
            int position)
        {

            int totalPositions =  high - low ;
            // Same sentinel scheme as for sand and clay.
            double address1 = 10000.0;

            if (HydrologyRows[high].OrganicMatter != null)
            {
                if (HydrologyRows[low].OrganicMatter != null)
                {
                    double? num = HydrologyRows[high].OrganicMatter - HydrologyRows[low].OrganicMatter;
                    address1 = (double)num.Value / (double)totalPositions;
                }
            }


            double address2 = 1000;
            if (HydrologyRows[low].OrganicMatter != null)
            {
                address2 = (double)HydrologyRows[low].OrganicMatter + (address1 * (position - low));
            }
            return address2;
        }
    }
}
