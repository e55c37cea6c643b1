/*
 * Fills the first ten hydrology rows from a list of CANSIS soil rows. Row 0 takes sand, clay and
 * organic matter from the CANSIS row with the most sand, and row 9 takes them from the row with
 * the most clay. Rows 1 to 8 are linearly interpolated between those two through
 * HydrologyRows_Interpolation. Each filled value is clamped (sand 2 to 96, clay 2 to 60, organic
 * matter 0 to 8) and rounded to two decimals, and each row's entry-method fields record whether
 * the value came directly from CANSIS data or was interpolated from it. The ends must be set and
 * clamped before the interpolation loop, because the interpolators read rows 0 and 9 from the same
 * list, and any exception a finder throws propagates out of AutoCompelete.
 */
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using System;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{

    /// <summary>
    /// Has no fields, so one instance can be reused for any number of calls.
    /// </summary>
    public class HydrologyRows_AutoComplete_FromCansisData
    {
        /// <summary>
        /// Writes rows 0 through 9 in place, overwriting what they held, so HydrologyRows must hold
        /// at least ten rows or the indexer throws ArgumentOutOfRangeException. Rows past index 9
        /// are only touched by the final clamping pass.
        /// </summary>
        public void AutoCompelete(
            System.ComponentModel.BindingList<HydrologyRow> HydrologyRows,
            System.ComponentModel.BindingList<CANSISRow> CANSIS)
        {
            // The entry methods are set before the finders run, so if a finder throws, rows 0 and
            // 9 keep their old values but are already marked as coming directly from CANSIS data.
            HydrologyRows[0].SandMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData;
            HydrologyRows[0].ClayMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData;
            HydrologyRows[0].OrganicMatterMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData;

            HydrologyRows[9].SandMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData;
            HydrologyRows[9].ClayMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData;
            HydrologyRows[9].OrganicMatterMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData;

            (double SandZone1, double ClayZone1, double OZone1) = FindZone1SandClayOMFromCANSIS(CANSIS);
            // Zone 1 values are stored as returned by the finder and are only clamped by the
            // checks further down.
            HydrologyRows[0].Sand = SandZone1;
            HydrologyRows[0].Clay = ClayZone1;
            HydrologyRows[0].OrganicMatter = OZone1;


            (double SandZone10, double ClayZone10, double OZone10) = FindZone10SandClayOMFromCANSIS(CANSIS);
            // Both finders can pick the same CANSIS row when it is both the sandiest and the most
            // clay-rich, which gives equal ends and a flat interpolation.
            HydrologyRows[9].Sand = SandZone10;
            HydrologyRows[9].Clay = ClayZone10;
            HydrologyRows[9].OrganicMatter = OZone10;

            // Clamping happens before interpolation so rows 1 to 8 are computed from in-range
            // ends; for example a raw sand of 97.4 becomes 96 and a raw 1.5 becomes 2.
            if (HydrologyRows[0].Sand < 2)
            {
                HydrologyRows[0].Sand = 2;
            }
            if (HydrologyRows[0].Sand > 96)
            {
                HydrologyRows[0].Sand = 96;
            }
            // The cast is needed because Sand is nullable; Math.Round with a digit count rounds
            // midpoints to even, so 45.125 becomes 45.12.
            HydrologyRows[0].Sand = System.Math.Round((double)HydrologyRows[0].Sand, 2);

            // Clay has a lower ceiling of 60, against 96 for sand.
            if (HydrologyRows[0].Clay < 2)
            {
                HydrologyRows[0].Clay = 2;
            }
            if (HydrologyRows[0].Clay > 60)
            {
                HydrologyRows[0].Clay = 60;
            }
            HydrologyRows[0].Clay = System.Math.Round((double)HydrologyRows[0].Clay, 2);

            // Organic matter may be exactly 0 but not negative, and is capped at 8.
            if (HydrologyRows[0].OrganicMatter < 0)
            {
                HydrologyRows[0].OrganicMatter = 0;
            }
            if (HydrologyRows[0].OrganicMatter > 8)
            {
                HydrologyRows[0].OrganicMatter = 8;
            }
            HydrologyRows[0].OrganicMatter = System.Math.Round((double)HydrologyRows[0].OrganicMatter, 2);

            // Row 9 gets the same three clamps and roundings as row 0.
            if (HydrologyRows[9].Sand < 2)
            {
                HydrologyRows[9].Sand = 2;
            }
            if (HydrologyRows[9].Sand > 96)
            {
                HydrologyRows[9].Sand = 96;
            }
            HydrologyRows[9].Sand = System.Math.Round((double)HydrologyRows[9].Sand, 2);

            if (HydrologyRows[9].Clay < 2)
            {
                HydrologyRows[9].Clay = 2;
            }
            if (HydrologyRows[9].Clay > 60)
            {
                HydrologyRows[9].Clay = 60;
            }
            HydrologyRows[9].Clay = System.Math.Round((double)HydrologyRows[9].Clay, 2);

            if (HydrologyRows[9].OrganicMatter < 0)
            {
                HydrologyRows[9].OrganicMatter = 0;
            }
            if (HydrologyRows[9].OrganicMatter > 8)
            {
                HydrologyRows[9].OrganicMatter = 8;
            }
            HydrologyRows[9].OrganicMatter = System.Math.Round((double)HydrologyRows[9].OrganicMatter, 2);


            // Rows 1 to 8 are equal steps between row 0 and row 9. With row 0 sand 70 and row 9
            // sand 25 the slope is (25 - 70) / 9 = -5, so row 3 gets 70 + (-5 * 3) = 55.
            for (int i = 1; i <= 8; i++)
            {
                HydrologyRows[i].SandMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.InterpolatedFromCANSISData;
                HydrologyRows[i].ClayMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.InterpolatedFromCANSISData;
                HydrologyRows[i].OrganicMatterMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.InterpolatedFromCANSISData;

                // Each call reads only rows 0 and 9, so the order in which rows 1 to 8 are filled
                // does not change the results.
                HydrologyRows[i].Sand = HydrologyRows_Interpolation.CalcSandInterpolatedValue(HydrologyRows, 0, 9, i);
                HydrologyRows[i].Clay = HydrologyRows_Interpolation.CalcClayInterpolatedValue(HydrologyRows, 0, 9, i);
                HydrologyRows[i].OrganicMatter = HydrologyRows_Interpolation.CalcOrganicMatterInterpolatedValue(HydrologyRows, 0, 9, i);
            }

            // A second pass over every row in the list, including any beyond index 9, re-clamps
            // values whose entry method matches the listed kinds. Interpolated values already lie
            // between the two clamped ends, so for rows 1 to 8 this pass mainly rounds them,
            // turning an interpolated 65.4611 into 65.46.
            for (int i = 0; i < HydrologyRows.Count; ++i)
            {
                if (
            HydrologyRows[i].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.DirectlyFromCANSISData ||
            HydrologyRows[i].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.InterpolatedFromCANSISData
            )
                {
                    // Null values are skipped because the cast before Math.Round would throw
                    // InvalidOperationException on a null nullable double.
                    if (HydrologyRows[i].Sand != null)
                    {
                        if (HydrologyRows[i].Sand < 2)
                        {
                            HydrologyRows[i].Sand = 2;
                        }
                        if (HydrologyRows[i].Sand > 96)
                        {
                            HydrologyRows[i].Sand = 96;
                        }
                        HydrologyRows[i].Sand = System.Math.Round((double)HydrologyRows[i].Sand, 2);
                    }
                }

                if (
HydrologyRows[i].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated ||
HydrologyRows[i].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.InterpolatedFromCANSISData
)
                {
                    if (HydrologyRows[i].Clay != null)
                    {
                        if (HydrologyRows[i].Clay < 2)
                        {
                            HydrologyRows[i].Clay = 2;
                        }
                        if (HydrologyRows[i].Clay > 60)
                        {
                            HydrologyRows[i].Clay = 60;
                        }
                        HydrologyRows[i].Clay = System.Math.Round((double)HydrologyRows[i].Clay, 2);
                    }
                }

                if (
HydrologyRows[i].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated ||
HydrologyRows[i].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.InterpolatedFromCANSISData
)
                {
                    if (HydrologyRows[i].OrganicMatter != null)
                    {
                        if (HydrologyRows[i].OrganicMatter < 0)
                        {
                            HydrologyRows[i].OrganicMatter = 0;
                        }
                        if (HydrologyRows[i].OrganicMatter > 8)
                        {
                            HydrologyRows[i].OrganicMatter = 8;
                        }
                        HydrologyRows[i].OrganicMatter = System.Math.Round((double)HydrologyRows[i].OrganicMatter, 2);
                    }
                }
            }

        }
        /// <summary>
        /// Chooses one CANSIS row for zone 1 and returns its sand, clay and organic matter. The row
        /// with the greatest TotalSand wins; on a tie, the smallest positive TotalClay among the
        /// tied rows decides; on a further tie, the first of those with the greatest Percentage is
        /// taken. For example, rows (sand 40, clay 20), (40, 15) and (35, 30) tie at sand 40, and
        /// the clay 15 row is returned.
        /// </summary>
        public
            (double Sand, double Clay, double OrgMat)
                FindZone1SandClayOMFromCANSIS(
            System.ComponentModel.BindingList<CANSISRow> CANSIS)
        {
            double CurMaxSand = double.MinValue;
            // maxSandCount counts how many rows share the current maximum, and maxSandIndex
            // remembers the first row that reached it.
            int maxSandCount = 0;
            int maxSandIndex = -1;

            for (int i = 0; i < CANSIS.Count; ++i)
            {

                // The equality test runs before the greater-than test, so the first row seen sets
                // maxSandCount to 1 and only later equal values add to it.
                if (CANSIS[i].TotalSand == CurMaxSand)
                {
                    ++maxSandCount;
                }
                if (CANSIS[i].TotalSand > CurMaxSand)
                {
                    CurMaxSand = CANSIS[i].TotalSand;
                    maxSandCount = 1;
                    maxSandIndex = i;
                }
            }

            // A single sandiest row is returned at once, with no tie-break.
            if (maxSandCount == 1)
            {
                return (CANSIS[maxSandIndex].TotalSand, CANSIS[maxSandIndex].TotalClay, CANSIS[maxSandIndex].OrganicMatter);
            }
            else
            {
                // maxSandCount stays 0 only when the list is empty, because any TotalSand is greater than
                // double.MinValue.
                if (maxSandCount <= 0)
                {
                    throw new System.Exception("Error:79wlrKli4jhx7fF4lJj4. No Sands: This will happen if the field isn't in Canada. Rarely, the field might be in Canda but there's no CANSIS data. More likely is that the field lat/lon in the properties tab hasn't been filled in. Fill in all the properties of the field, making sure to set a latitude and longitude, sync, and try again.");
                }
                else
                {
                    if (maxSandCount > 1)
                    {
                        // Starting from double.MaxValue lets the first positive clay among the
                        // tied rows become the candidate. Rows whose sand differs from the maximum
                        // are skipped below.
                        double CurMinClay = double.MaxValue;
                        int minClayCount = 0;
                        int minClayIndex = -1;

                        for (int i = 0; i < CANSIS.Count; ++i)
                        {
                            if (CANSIS[i].TotalSand != CurMaxSand)
                            {
                                continue;
                            }
                            if (CANSIS[i].TotalClay == CurMinClay)
                            {
                                ++minClayCount;
                            }
                            // Clays of zero or below are never chosen as the minimum; if every
                            // clay is zero or below, minClayCount stays 0 and the method throws.
                            if (CANSIS[i].TotalClay < CurMinClay && CANSIS[i].TotalClay > 0)
                            {
                                CurMinClay = CANSIS[i].TotalClay;
                                minClayCount = 1;
                                minClayIndex = i;
                            }
                        }

                        // One smallest positive clay among the sandiest rows decides the result.
                        if (minClayCount == 1)
                        {
                            return
                                (
                                CANSIS[minClayIndex].TotalSand,
                                CANSIS[minClayIndex].TotalClay,
                                CANSIS[minClayIndex].OrganicMatter
                                );
                        }
                        else
                        {
                            if (minClayCount <= 0)
                            {
                                throw new System.Exception("Error:9OL3zr2PhW27QhG6MkL8. Multiple Sands equivalent, no clays.");
                            }
                            else
                            {
                                if (minClayCount > 1)
                                {
                                    // This is the last tie-break, among rows matching both the
                                    // maximum sand and the minimum clay. The strict greater-than
                                    // keeps the first row that reaches the highest Percentage, and
                                    // both count branches below return that same index.
                                    double CurMaxPercent = double.MinValue;
                                    int maxPercentCount = 0;
                                    int maxPercentIndex = -1;

                                    for (int i = 0; i < CANSIS.Count; ++i)
                                    {
                                        if (CANSIS[i].TotalSand != CurMaxSand || CANSIS[i].TotalClay != CurMinClay)
                                        {
                                            continue;
                                        }
                                        if (CANSIS[i].TotalClay == CurMaxPercent)
                                        {
                                            ++maxPercentCount;
                                        }
                                        if (CANSIS[i].Percentage > CurMaxPercent)
                                        {
                                            CurMaxPercent = CANSIS[i].Percentage;
                                            maxPercentCount = 1;
                                            maxPercentIndex = i;
                                        }
                                    }

                                    if (maxPercentCount == 1)
                                    {
                                        return
                                            (
                                            CANSIS[maxPercentIndex].TotalSand,
                                            CANSIS[maxPercentIndex].TotalClay,
                                            CANSIS[maxPercentIndex].OrganicMatter
                                            );
                                    }
                                    else
                                    {
                                        if (maxPercentCount <= 0)
                                        {
                                            throw new System.Exception("Error:Ww55e9rL3f3bI5xQRQeU. Multiple Sands and clay equivalent, no percentages.");
                                        }
                                        else
                                        {
                                            if (maxPercentCount > 1)
                                            {
                                                return
                                                    (
                                                    CANSIS[maxPercentIndex].TotalSand,
                                                    CANSIS[maxPercentIndex].TotalClay,
                                                    CANSIS[maxPercentIndex].OrganicMatter
                                                    );
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // Every count value is handled above with a return or a throw, so this line only meets
            // the C# rule that all paths of a non-void method must end in return or throw.
            throw new Exception("Error:M76A85772nhjxp6S3wZ5. Impossible situation, exception to keep compiler happy.");
        }

        /// <summary>
        /// Mirrors the zone 1 finder with sand and clay swapped. The row with the greatest
        /// TotalClay wins; on a tie, the smallest positive TotalSand among the tied rows decides;
        /// on a further tie, the first with the greatest Percentage is taken. For example, rows
        /// (clay 45, sand 10), (45, 20) and (30, 5) tie at clay 45, and the sand 10 row is
        /// returned. An empty list leaves maxClayCount at 0 and throws the no-clays exception.
        /// </summary>
        public
            (double Sand, double Clay, double OrgMat)
            FindZone10SandClayOMFromCANSIS(System.ComponentModel.BindingList<CANSISRow> CANSIS)
        {
            double CurMaxClay = double.MinValue;
            int maxClayCount = 0;
            int maxClayIndex = -1;
            for (int i = 0; i < CANSIS.Count; ++i)
            {

                // Equality is tested before greater-than, so the first row only sets the count to
                // 1 in the next block, and later equal clays raise the count to reveal ties.
                if (CANSIS[i].TotalClay == CurMaxClay)
                {
                    ++maxClayCount;
                }
                if (CANSIS[i].TotalClay > CurMaxClay)
                {
                    CurMaxClay = CANSIS[i].TotalClay;
                    maxClayCount = 1;
                    maxClayIndex = i;
                }
            }

            if (maxClayCount == 1)
            {
                return (CANSIS[maxClayIndex].TotalSand, CANSIS[maxClayIndex].TotalClay, CANSIS[maxClayIndex].OrganicMatter);
            }
            else
            {
                if (maxClayCount <= 0)
                {
                    throw new System.Exception("Error:LiNr6YGDpRrOKPNrPOLm. No Clays.");
                }
                else
                {
                    if (maxClayCount > 1)
                    {
                        // Only rows whose clay equals the maximum take part in this search,
                        // starting from double.MaxValue.
                        double CurMinSand = double.MaxValue;
                        int minSandCount = 0;
                        int minSandIndex = -1;

                        for (int i = 0; i < CANSIS.Count; ++i)
                        {
                            if (CANSIS[i].TotalClay != CurMaxClay)
                            {
                                continue;
                            }
                            if (CANSIS[i].TotalSand == CurMinSand)
                            {
                                ++minSandCount;
                            }
                            // Sands of zero or below are never taken as the minimum. If every tied
                            // row has such a sand, minSandCount stays 0 and the method throws.
                            if (CANSIS[i].TotalSand < CurMinSand && CANSIS[i].TotalSand > 0)
                            {
                                CurMinSand = CANSIS[i].TotalSand;
                                minSandCount = 1;
                                minSandIndex = i;
                            }
                        }

                        if (minSandCount == 1)
                        {
                            return
                                (
                                CANSIS[minSandIndex].TotalSand,
                                CANSIS[minSandIndex].TotalClay,
                                CANSIS[minSandIndex].OrganicMatter
                                );
                        }
                        else
                        {
                            if (minSandCount <= 0)
                            {
                                throw new System.Exception("Error:286n33fTK4m59289H2og. Multiple Clay equivalent, no sands.");
                            }
                            else
                            {
                                if (minSandCount > 1)
                                {
                                    // Final tie-break among rows matching both the maximum clay
                                    // and the minimum sand; the first row reaching the highest
                                    // Percentage is the one returned by either count branch below.
                                    double CurMaxPercent = double.MinValue;
                                    int maxPercentCount = 0;
                                    int maxPercentIndex = -1;

                                    for (int i = 0; i < CANSIS.Count; ++i)
                                    {
                                        if (CANSIS[i].TotalClay != CurMaxClay || CANSIS[i].TotalSand != CurMinSand)
                                        {
                                            continue;
                                        }
                                        if (CANSIS[i].TotalClay == CurMaxPercent)
                                        {
                                            ++maxPercentCount;
                                        }
                                        if (CANSIS[i].Percentage > CurMaxPercent)
                                        {
                                            CurMaxPercent = CANSIS[i].Percentage;
                                            maxPercentCount = 1;
                                            maxPercentIndex = i;
                                        }
                                    }

                                    if (maxPercentCount == 1)
                                    {
                                        return
                                            (
                                            CANSIS[maxPercentIndex].TotalSand,
                                            CANSIS[maxPercentIndex].TotalClay,
                                            CANSIS[maxPercentIndex].OrganicMatter
                                            );
                                    }
                                    else
                                    {
                                        if (maxPercentCount <= 0)
                                        {
                                            throw new System.Exception("Error:l648yeuq6iLDVF75a4iP. Multiple Clay and Sands equivalent, no percentages.");
                                        }
                                        else
                                        {
                                            if (maxPercentCount > 1)
                                            {
                                                return
                                                    (
                                                    CANSIS[maxPercentIndex].TotalSand,
                                                    CANSIS[maxPercentIndex].TotalClay,
                                                    CANSIS[maxPercentIndex].OrganicMatter
                                                    );
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            throw new Exception("Error:8McVN84n3dov3nI89MRT. Impossible situation, exception to keep compiler happy.");
        }
    }
}
