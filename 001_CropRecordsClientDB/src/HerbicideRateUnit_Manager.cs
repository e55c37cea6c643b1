using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Reordering helpers that swap SortOrder between neighbours in the list returned by
    /// Common.HerbicideRateUnits, as SeedRateUnit_Manager does for seed rate units.
    /// </summary>
    public static class HerbicideRateUnit_Manager
    {
        /// <summary>
        /// Move the herbicide rate unit higher in the list and returns true if successful.
        /// </summary>
        public static Boolean MoveUp(this HerbicideRateUnit herbicideRateUnit)
        {
            List<HerbicideRateUnit> herbicideRateUnits = Common.HerbicideRateUnits(herbicideRateUnit.DBInfo);
            int index = herbicideRateUnits.FindIndex(t => t.HerbicideRateUnitID == herbicideRateUnit.HerbicideRateUnitID);
            if (index <= 0) return false;
            Swap(herbicideRateUnits[index - 1], herbicideRateUnit);
            return true;
        }

        /// <summary>
        /// Move the herbicide rate unit lower in the list and returns true if successful.
        /// </summary>
        public static Boolean MoveDown(this HerbicideRateUnit herbicideRateUnit)
        {
            List<HerbicideRateUnit> herbicideRateUnits = Common.HerbicideRateUnits(herbicideRateUnit.DBInfo);
            int index = herbicideRateUnits.FindIndex(t => t.HerbicideRateUnitID == herbicideRateUnit.HerbicideRateUnitID);
            if (index < 0 || index == herbicideRateUnits.Count - 1) return false;
            Swap(herbicideRateUnit, herbicideRateUnits[index + 1]);
            return true;
        }

        /// <summary>
        /// The upper unit takes the lower one's sort order and the other way round, so the upper
        /// one moves down; equal sort orders are told apart by one.
        /// </summary>
        private static void Swap(HerbicideRateUnit upper, HerbicideRateUnit lower)
        {
            Int64 upperSortOrder = upper.SortOrder;
            Int64 lowerSortOrder = lower.SortOrder;
            if (upperSortOrder == lowerSortOrder)
            {
                lowerSortOrder = lowerSortOrder + 1;
            }
            upper.SortOrder = lowerSortOrder;
            lower.SortOrder = upperSortOrder;
            upper.Save();
            lower.Save();
        }
    }
}
