/*
 * Fills the gaps in a grid of hydrology zone rows from the sand, clay and organic matter values a
 * user typed in. It first checks that there are enough manual entries, including one near each
 * end, and returns an error message if not. Otherwise it marks blank cells as calculated, wipes
 * every non-manual value, and fills the gaps between consecutive manual entries through
 * HydrologyRows_Interpolation. It then extrapolates rows 0 and 9 from their neighbours and clamps
 * and rounds the calculated values. The list is edited in place, each property runs its own copy
 * of these steps, and an empty string signals success.
 */
using CropRecordsPCL;
using NLog.Filters;
using System;
using System.ComponentModel;
using static System.Net.Mime.MediaTypeNames;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDISingleton]
    public class HydrologyAutoInterpolator
    {

        /// <summary>
        /// Rows 0, 1, 2, 7, 8 and 9 are indexed directly, so the list must hold at least ten rows.
        /// </summary>
        public string AutoInterpolate(BindingList<HydrologyRow> hydrologyRows)
        {
            // Only cells that have a value and are marked Manually are counted; calculated values
            // left by an earlier run are not.
            int numberOfFilledInZonesSand = 0;
            int numberOfFilledInZonesClay = 0;
            int numberOfFilledInZonesOrganicMatter = 0;
            for (int row = 0; row < hydrologyRows.Count; row++)
            {
                // A row counts separately for each property, so a row with manual sand but
                // calculated clay adds to the sand count only.
                if (hydrologyRows[row].Sand.HasValue && hydrologyRows[row].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually) { numberOfFilledInZonesSand += 1; }
                if (hydrologyRows[row].Clay.HasValue && hydrologyRows[row].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually) { numberOfFilledInZonesClay += 1; }
                if (hydrologyRows[row].OrganicMatter.HasValue && hydrologyRows[row].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually) { numberOfFilledInZonesOrganicMatter += 1; }
            }

            // Each of the three properties needs two manual cells; failing any one returns the
            // message and changes nothing.
            if (numberOfFilledInZonesSand < 2 || numberOfFilledInZonesClay < 2 || numberOfFilledInZonesOrganicMatter < 2)
            {
                return "To auto-calculate the hydrology grid, you need to fill in at least 2 zones fully.";
            }

            // Without a manual value in row 0 or 1, no gap fill reaches the low end, and the row 0
            // extrapolation would work from null neighbours.
            if (hydrologyRows[0].Sand == null || hydrologyRows[0].SandMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
            {
                if (hydrologyRows[1].Sand == null || hydrologyRows[1].SandMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    return "At least zone 1 or 2 for sand must be filled in... you get bad results if you don't have one of these zones.";
                }
            }
            // The same check for the high end, using rows 8 and 9.
            if (hydrologyRows[8].Sand == null || hydrologyRows[8].SandMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
            {
                if (hydrologyRows[9].Sand == null || hydrologyRows[9].SandMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    return "At least zone 9 or 10 for sand must be filled in... you get bad results if you don't have one of these zones.";
                }
            }


            if (hydrologyRows[0].Clay == null || hydrologyRows[0].ClayMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
            {
                if (hydrologyRows[1].Clay == null || hydrologyRows[1].ClayMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    return "At least zone 1 or 2 for clay must be filled in... you get bad results if you don't have one of these zones.";
                }
            }
            if (hydrologyRows[8].Clay == null || hydrologyRows[8].ClayMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
            {
                if (hydrologyRows[9].Clay == null || hydrologyRows[9].ClayMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    return "At least zone 9 or 10 for clay must be filled in... you get bad results if you don't have one of these zones.";
                }
            }

            if (hydrologyRows[0].OrganicMatter == null || hydrologyRows[0].OrganicMatterMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
            {
                if (hydrologyRows[1].OrganicMatter == null || hydrologyRows[1].OrganicMatterMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    return "At least zone 1 or 2 for organic matter must be filled in... you get bad results if you don't have one of these zones.";
                }
            }
            if (hydrologyRows[8].OrganicMatter == null || hydrologyRows[8].OrganicMatterMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
            {
                if (hydrologyRows[9].OrganicMatter == null || hydrologyRows[9].OrganicMatterMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    return "At least zone 9 or 10 for organic matter must be filled in... you get bad results if you don't have one of these zones.";
                }
            }
            // Any blank cell becomes CalculatedInterpolated whatever its previous marking, so a
            // Manually row with no value is never used as a gap endpoint later.
            for (int row = 0; row < hydrologyRows.Count; row++)
            {
                if (hydrologyRows[row].Sand == null) { hydrologyRows[row].SandMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated; }
                if (hydrologyRows[row].Clay == null) { hydrologyRows[row].ClayMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated; }
                if (hydrologyRows[row].OrganicMatter == null) { hydrologyRows[row].OrganicMatterMethodOfEntry = HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated; }
            }

            // Clearing every non-manual value discards the results of a previous run, so repeated
            // calls recompute from the manual entries alone, and the null checks below find every
            // cell to fill.
            for (int row = 0; row < hydrologyRows.Count; row++)
            {
                if (hydrologyRows[row].SandMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    hydrologyRows[row].Sand = null;
                }
                if (hydrologyRows[row].ClayMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    hydrologyRows[row].Clay = null;
                }
                if (hydrologyRows[row].OrganicMatterMethodOfEntry != HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    hydrologyRows[row].OrganicMatter = null;
                }
            }
            // Each property's gap loop starts at row 1 when row 0 is blank after clearing.
            int i = 0;
            if (hydrologyRows[0].Sand == null)
            {
                i = 1;
            }
            int clayStart = 0;
            if (hydrologyRows[0].Clay == null)
            {
                clayStart = 1;
            }
            int organicMatterStart = 0;
            if (hydrologyRows[0].OrganicMatter == null)
            {
                organicMatterStart = 1;
            }
            // Stops before the last row, which has no later row to pair with. Example: manual sand
            // in rows 2 and 5 fills rows 3 and 4 from those two entries.
            for (int row = i; row < hydrologyRows.Count - 1; row++)
            {
                if (hydrologyRows[row].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    // Found once for each manual row; the rows between it and the next manual
                    // entry form one gap.
                    int nextManualEntry = findNextManualSandEntryAfterThisOne(hydrologyRows, row);
                    // The helper returns Count + 1 when no later manual entry exists, so cells
                    // after the last manual entry are left for the end-row step or stay null.
                    if (nextManualEntry < hydrologyRows.Count)
                    {
                        for (int row2 = row + 1; row2 < nextManualEntry; row2++)
                        {
                            if (hydrologyRows[row2].Sand == null)
                            {
                                // Only null cells are filled; after the clearing step, every cell
                                // between two consecutive manual entries is null, so every cell in
                                // the gap gets a value.
                                hydrologyRows[row2].Sand = HydrologyRows_Interpolation.CalcSandInterpolatedValue(hydrologyRows, row, nextManualEntry, row2);
                            }
                        }
                    }
                }
            }

            // complete the interpolation for all clays that don't have a value.
            for (int row = clayStart; row < hydrologyRows.Count - 1; row++)
            {
                if (hydrologyRows[row].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    int nextManualEntry = findNextManualClayEntryAfterThisOne(hydrologyRows, row);
                    if (nextManualEntry < hydrologyRows.Count)
                    {
                        for (int row2 = row + 1; row2 < nextManualEntry; row2++)
                        {
                            if (hydrologyRows[row2].Clay == null)
                            {
                                hydrologyRows[row2].Clay = HydrologyRows_Interpolation.CalcClayInterpolatedValue(hydrologyRows, row, nextManualEntry, row2);
                            }
                        }
                    }
                }
            }

            // complete the interpolation for all organic matter that don't have a value.
            for (int row = organicMatterStart; row < hydrologyRows.Count - 1; row++)
            {
                if (hydrologyRows[row].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    int nextManualEntry = findNextManualOrganicMatterEntryAfterThisOne(hydrologyRows, row);
                    if (nextManualEntry < hydrologyRows.Count)
                    {
                        for (int row2 = row + 1; row2 < nextManualEntry; row2++)
                        {
                            if (hydrologyRows[row2].OrganicMatter == null)
                            {
                                hydrologyRows[row2].OrganicMatter = HydrologyRows_Interpolation.CalcOrganicMatterInterpolatedValue(hydrologyRows, row, nextManualEntry, row2);
                            }
                        }
                    }
                }
            }

            // do the fix for the first sand zone that has an empty
            if (hydrologyRows[0].Sand == null && hydrologyRows[0].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
            {
                // Straight-line extrapolation: with rows 1 and 2 at 40 and 44, row 0 becomes 40 -
                // (44 - 40) = 36. Nullable arithmetic yields null if either neighbour is still
                // null.
                hydrologyRows[0].Sand = hydrologyRows[1].Sand - (hydrologyRows[2].Sand - hydrologyRows[1].Sand);
            }
            // do the fix for the last sand zone that has an empty
            if (hydrologyRows[9].Sand == null && hydrologyRows[9].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
            {
                // Mirror of the row 0 case: with rows 7 and 8 at 30 and 34, row 9 becomes 34 + (34
                // - 30) = 38.
                hydrologyRows[9].Sand = hydrologyRows[8].Sand + (hydrologyRows[8].Sand - hydrologyRows[7].Sand); ;
            }

            // do the fix for the first clay zone that has an empty
            if (hydrologyRows[0].Clay == null && hydrologyRows[0].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
            {
                hydrologyRows[0].Clay = hydrologyRows[1].Clay - (hydrologyRows[2].Clay - hydrologyRows[1].Clay);
            }
            // do the fix for the last clay zone that has an empty
            if (hydrologyRows[9].Clay == null && hydrologyRows[9].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
            {
                // For clay, with rows 7 and 8 at 20 and 25, row 9 becomes 30 before clamping.
                hydrologyRows[9].Clay = hydrologyRows[8].Clay + (hydrologyRows[8].Clay - hydrologyRows[7].Clay); ;
            }

            // do the fix for the first organic matter zone that has an empty
            if (hydrologyRows[0].OrganicMatter == null && hydrologyRows[0].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
            {
                hydrologyRows[0].OrganicMatter = hydrologyRows[1].OrganicMatter - (hydrologyRows[2].OrganicMatter - hydrologyRows[1].OrganicMatter);
            }
            // do the fix for the last organic matter zone that has an empty
            if (hydrologyRows[9].OrganicMatter == null && hydrologyRows[9].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
            {
                // Organic matter uses the same extrapolation; a negative result here is later
                // clamped to 0.
                hydrologyRows[9].OrganicMatter = hydrologyRows[8].OrganicMatter + (hydrologyRows[8].OrganicMatter - hydrologyRows[7].OrganicMatter);
            }

            // Only calculated cells are bounded, so manual entries keep whatever the user typed.
            // Sand is held to 2 through 96, clay to 2 through 60 and organic matter to 0 through
            // 8; an extrapolated sand of 97.3 becomes 96, and a clay of 0.5 becomes 2.
            for (int row = 0; row < hydrologyRows.Count; row++)
            {
                if (hydrologyRows[row].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
                {
                    if (hydrologyRows[row].Sand != null)
                    {
                        if (hydrologyRows[row].Sand < 2) { hydrologyRows[row].Sand = 2; }
                        if (hydrologyRows[row].Sand > 96) { hydrologyRows[row].Sand = 96; }
                        // Rounded to two decimals after clamping, so a value such as 35.6789 is
                        // stored as 35.68.
                        hydrologyRows[row].Sand = Math.Round((double)hydrologyRows[row].Sand, 2);
                    }
                }
                if (hydrologyRows[row].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
                {
                    if (hydrologyRows[row].Clay != null)
                    {
                        if (hydrologyRows[row].Clay < 2) { hydrologyRows[row].Clay = 2; }
                        if (hydrologyRows[row].Clay > 60) { hydrologyRows[row].Clay = 60; }
                        hydrologyRows[row].Clay = Math.Round((double)hydrologyRows[row].Clay, 2);
                    }
                }

                if (hydrologyRows[row].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.CalculatedInterpolated)
                {
                    if (hydrologyRows[row].OrganicMatter != null)
                    {
                        if (hydrologyRows[row].OrganicMatter < 0) { hydrologyRows[row].OrganicMatter = 0; }
                        if (hydrologyRows[row].OrganicMatter > 8) { hydrologyRows[row].OrganicMatter = 8; }
                        hydrologyRows[row].OrganicMatter = Math.Round((double)hydrologyRows[row].OrganicMatter, 2);
                    }
                }
            }

            // An empty string means success; every error message returned above is non-empty, so
            // callers can tell the two apart.
            return "";
        }

        /// <summary>
        /// Scans strictly after low for a row marked Manually that also has a value; Count + 1 is
        /// the not-found result, which fails the caller's less-than-Count test.
        /// </summary>
        private int findNextManualSandEntryAfterThisOne(BindingList<HydrologyRow> HydrologyRows, int low)
        {
            for (int x = low + 1; x < HydrologyRows.Count; x++)
            {
                if (HydrologyRows[x].SandMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    if (HydrologyRows[x].Sand != null)
                    {
                        return x;
                    }
                }
            }

            return HydrologyRows.Count + 1;
        }
        /// <summary>
        /// The same search as for sand, on the clay value and marking.
        /// </summary>
        private int findNextManualClayEntryAfterThisOne(BindingList<HydrologyRow> HydrologyRows, int low)
        {
            for (int x = low + 1; x < HydrologyRows.Count; x++)
            {
                if (HydrologyRows[x].ClayMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    if (HydrologyRows[x].Clay != null)
                    {
                        return x;
                    }
                }
            }

            return HydrologyRows.Count + 1;
        }
        /// <summary>
        /// The same search, on the organic matter value and marking.
        /// </summary>
        private int findNextManualOrganicMatterEntryAfterThisOne(BindingList<HydrologyRow> HydrologyRows, int low)
        {
            for (int x = low + 1; x < HydrologyRows.Count; x++)
            {
                if (HydrologyRows[x].OrganicMatterMethodOfEntry == HydrologyRow.HowThisWasEnteredIs.Manually)
                {
                    if (HydrologyRows[x].OrganicMatter != null)
                    {
                        return x;
                    }
                }
            }

            return HydrologyRows.Count + 1;
        }

    }
}
