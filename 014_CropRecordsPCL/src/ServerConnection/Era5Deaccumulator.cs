using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Turns ERA5-Land accumulated precipitation (<c>tp</c>, metres, accumulation resetting each
    /// calendar day) into hourly and daily millimetre values. Each timestamp is shifted back one
    /// hour (the interval it describes) before readings are grouped by date.
    /// </summary>
    public static class Era5Deaccumulator
    {
        /// <summary>
        /// De-accumulates an accumulated hourly field (metres): groups readings by calendar date of
        /// (ts − 1h), backfills hours <c>0..h</c> evenly up to the first measured hour, then spreads
        /// each later increase (a decrease counts as zero) evenly over the hours since the previous
        /// reading. Returns 24 hourly millimetre values (≥ 0) per day.
        /// </summary>
        public static List<(DateTime Timestamp, double Value)> HourlyValues(
            IReadOnlyList<DateTime> timestamps,
            IReadOnlyList<float> accumulatedTp)
        {
            // Mismatched or empty inputs give an empty list instead of an exception.
            if (timestamps.Count != accumulatedTp.Count || timestamps.Count == 0)
                return new List<(DateTime, double)>();

            // (actual hour the value covers, accumulated metres)
            var shifted = new List<(DateTime Ts, float Tp)>(timestamps.Count);
            for (int i = 0; i < timestamps.Count; i++)
                shifted.Add((timestamps[i].AddHours(-1), accumulatedTp[i]));

            var result = new List<(DateTime, double)>();
            // Days come out in date order, and each day always gets exactly 24 entries, even hours
            // with no reading.
            foreach (var dayGroup in shifted.GroupBy(s => s.Ts.Date).OrderBy(g => g.Key))
            {
                DateTime day = dayGroup.Key;
                var rows = dayGroup.OrderBy(s => s.Ts).ToList();

                var hourlyMm = new float?[24];
                foreach (var r in rows)
                {
                    int h = r.Ts.Hour;
                    // Two readings that fall in the same shifted hour: the later one in sort order
                    // wins.
                    hourlyMm[h] = r.Tp;
                }

                var contribMm = new double[24];
                var hours = new List<int>();
                for (int i = 0; i < 24; i++)
                    if (hourlyMm[i] != null) hours.Add(i);

                if (hours.Count > 0)
                {
                    int firstH = hours[0];
                    // Metres to mm. Example: first reading at hour 2 of 0.003 m gives 3 mm, spread
                    // as 1 mm over each of hours 0, 1 and 2.
                    double firstMeasured = (double)hourlyMm[firstH]! * 1000;
                    int span = firstH + 1;
                    for (int t = 0; t <= firstH; t++)
                        contribMm[t] = firstMeasured / span;

                    for (int idx = 1; idx < hours.Count; idx++)
                    {
                        int prevH = hours[idx - 1];
                        int currH = hours[idx];
                        double prevMm = (double)hourlyMm[prevH]! * 1000;
                        double currMm = (double)hourlyMm[currH]! * 1000;
                        double delta = currMm - prevMm;
                        // Clamping keeps every hour at zero or above when the accumulation drops.
                        if (delta < 0) delta = 0;

                        int gap = currH - prevH;
                        // Example: 2 mm at hour 3 and 5 mm at hour 6 give 1 mm to each of hours 4,
                        // 5 and 6. Hours after the last reading stay 0.
                        for (int k = prevH + 1; k <= currH; k++)
                            contribMm[k] = delta / gap;
                    }
                }

                for (int h = 0; h < 24; h++)
                    result.Add((day.AddHours(h), contribMm[h]));
            }

            return result;
        }

        /// <summary>
        /// Whole-day precipitation in mm: the largest hour-shifted accumulated <c>tp</c> value of
        /// each day.
        /// </summary>
        public static List<(DateTime Date, double Mm)> DailyPrecipitationMm(
            IEnumerable<AdminEra5DataRowDTO> allRows)
        {
            // Uses the daily maximum rather than the last value, so a dip late in the day does not
            // lower the total. Example: a max of 0.012 m gives 12 mm.
            return allRows
                .Select(r => (Ts: r.Timestamp.AddHours(-1), r.Tp))
                .GroupBy(r => r.Ts.Date)
                .OrderBy(g => g.Key)
                .Select(g => (Date: g.Key, Mm: g.Max(r => r.Tp) * 1000.0))
                .ToList();
        }
    }
}
