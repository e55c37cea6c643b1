/*
 * Names the schedule choices for map generation, and the ToDays extension method turns each one
 * into a day interval. The enum order does not follow the day count: Weekly is second, so its
 * underlying value is 1, while ToDays gives 7.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    public enum SwatMapSchedulerFrequency
    {
        Daily,
        Weekly,
        Every_2_Days,
        Every_3_Days,
        Every_4_Days,
        Every_5_Days,
        Every_6_Days
    }

    public static class SwatMapSchedulerFrequencyConverter
    {
        public static int ToDays(this SwatMapSchedulerFrequency swatMapsSchedulerFrequency)
        {
            switch (swatMapsSchedulerFrequency)
            {
                case SwatMapSchedulerFrequency.Daily:
                    return 1;
                case SwatMapSchedulerFrequency.Weekly:
                    return 7;
                case SwatMapSchedulerFrequency.Every_2_Days:
                    return 2;
                case SwatMapSchedulerFrequency.Every_3_Days:
                    return 3;
                case SwatMapSchedulerFrequency.Every_4_Days:
                    return 4;
                case SwatMapSchedulerFrequency.Every_5_Days:
                    return 5;
                case SwatMapSchedulerFrequency.Every_6_Days:
                    return 6;
                // Only a value cast from an integer outside the seven named members, such as 7,
                // reaches this case, and the caller gets 0 rather than an exception.
                default:
                    return 0;
            }
        }
    }
}
