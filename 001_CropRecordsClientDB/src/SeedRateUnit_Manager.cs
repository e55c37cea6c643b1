using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Reordering helpers that swap SortOrder between neighbours in the list returned by
    /// Common.SeedRateUnits.
    /// </summary>
    public static class SeedRateUnit_Manager
    {
        /// <summary>
        /// Move the seed rate unit higher in the list and returns true if successful.
        /// </summary>
        /// <param name="seedRateUnit"></param>
        /// <returns></returns>
        public static Boolean MoveUp(this SeedRateUnit seedRateUnit)
        {
            Boolean status = false;
            // The swap relies on this list being in display order; the neighbour found here is
            // whatever precedes the unit in that list.
            List<SeedRateUnit> seedrateunits = Common.SeedRateUnits(seedRateUnit.DBInfo);
            SeedRateUnit prvseedrateunit = null;
            foreach (SeedRateUnit _seedRateUnit in seedrateunits)
            {
                if (_seedRateUnit.SeedRateUnitID == seedRateUnit.SeedRateUnitID)
                {
                    if (prvseedrateunit == null) break; // We are the first item in the list so we cannot move up
                    Int64 val1 = prvseedrateunit.SortOrder;
                    Int64 val2 = seedRateUnit.SortOrder;
                    // Check if the sort order are the same in both the rows if so change one of them so it works properly.
                    if (val1 == val2)
                    {
                        val2 = val2 + 1;
                    }
                    seedRateUnit.SortOrder = val1;
                    prvseedrateunit.SortOrder = val2;
                    // Two separate saves, each with its own revision; a failure between them
                    // leaves both rows with the same SortOrder.
                    seedRateUnit.Save();
                    prvseedrateunit.Save();
                    status = true;
                    break;
                }
                prvseedrateunit = _seedRateUnit;

            }
            return status;
        }
        /// <summary>
        /// Move the seed rate unit lower in the list and returns true if successful.
        /// </summary>
        /// <param name="seedRateUnit"></param>
        /// <returns></returns>
        public static Boolean MoveDown(this SeedRateUnit seedRateUnit)
        {
            Boolean status = false;


            List<SeedRateUnit> seedrateunits = Common.SeedRateUnits(seedRateUnit.DBInfo);
            bool foundit = false;
            foreach (SeedRateUnit _seedrateunit in seedrateunits)
            {
                // Runs on the item after the match; if the unit is last, the loop ends with status
                // still false.
                if (foundit)
                {
                    Int64 val1 = _seedrateunit.SortOrder;
                    Int64 val2 = seedRateUnit.SortOrder;
                    // Check if the sort order are the same in both the rows if so change one of them so it works properly.
                    if (val1 == val2)
                    {
                        // Same tie rule as MoveUp: both 500 leaves the next unit at 500 and this
                        // unit at 501.
                        val1 = val1 + 1;
                    }
                    _seedrateunit.SortOrder = val2;
                    seedRateUnit.SortOrder = val1;
                    _seedrateunit.Save();
                    seedRateUnit.Save();
                    status = true;
                    break;

                }

                if (_seedrateunit.SeedRateUnitID == seedRateUnit.SeedRateUnitID)
                {
                    foundit = true;
                }
            }

            return status;
        }
    }

}
