/*
 * Reorders weed distributions by swapping SortOrder with a neighbour in the list from
 * Common.WeedDistributions, and soft-deletes them all. Both moves depend on the order of that
 * list. Each changed row is written with Save, which also records a revision.
 */
using System.Collections.Generic;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    public class WeedDistribution_Manager
    {
        DBInfo dbinfo;

        public WeedDistribution_Manager(DBInfo dbinfo)
        {
            this.dbinfo = dbinfo;
        }

        /// <summary>
        /// Walks the list, remembering the previous entry, and swaps with it when the target is
        /// reached. It returns false if the target is first or absent. For example, previous 100
        /// and target 200 become target 100 and previous 200. If both are 100, the target gets 100
        /// and the previous gets 101, so the two stay distinct.
        /// </summary>
        public bool MoveUp(WeedDistribution weedDistribution)
        {
            bool success = false;
            var weeddistributions = Common.WeedDistributions(weedDistribution.DBInfo);
            WeedDistribution weedDistributionToMove = null;
            foreach (var _weedDistribution in weeddistributions)
            {
                if (_weedDistribution.WeedDistributionID == weedDistribution.WeedDistributionID)
                {
                    if (weedDistributionToMove == null)
                    {
                        // There is nothing above it
                        break;
                    }
                    else
                    {
                        // Swap with previous
                        long PreviousSortOrder = weedDistributionToMove.SortOrder;
                        long TempSortOrder = weedDistribution.SortOrder;
                        if (PreviousSortOrder == TempSortOrder)
                        {
                            // The previous item had the same SortOrder so change this to keep it working
                            TempSortOrder++;
                        }
                        weedDistribution.SortOrder = PreviousSortOrder;
                        weedDistributionToMove.SortOrder = TempSortOrder;

                        // The object passed in is saved, not its copy from the list, so its
                        // in-memory fields are what get written.
                        weedDistribution.Save();
                        weedDistributionToMove.Save();
                        success = true;
                        break;
                    }
                }
                weedDistributionToMove = _weedDistribution;
            }
            return success;
        }
        /// <summary>
        /// Flags the target when it is seen and swaps with the entry right after it, returning
        /// false if the target is last or absent. For example, target 100 and next 200 become next
        /// 100 and target 200. With equal values of 100, the next entry gets 100 and the target
        /// gets 101.
        /// </summary>
        public bool MoveDown(WeedDistribution weedDistribution)
        {
            bool success = false;
            var SortedList = Common.WeedDistributions(weedDistribution.DBInfo);
            bool GetNext = false;
            foreach (var _weedDistribution in SortedList)
            {
                if (GetNext)
                {
                    // Swap with next
                    long NextSortOrder = _weedDistribution.SortOrder;
                    long TempSortOrder = weedDistribution.SortOrder;
                    if (NextSortOrder == TempSortOrder)
                    {
                        // The next item had the same SortOrder so change this to keep it working
                        NextSortOrder++;
                    }
                    _weedDistribution.SortOrder = TempSortOrder;
                    weedDistribution.SortOrder = NextSortOrder;

                    _weedDistribution.Save();
                    weedDistribution.Save();
                    success = true;
                    break;
                }
                if (_weedDistribution.WeedDistributionID == weedDistribution.WeedDistributionID)
                {
                    GetNext = true;
                }
            }
            return success;
        }
        /// <summary>
        /// Uses the manager's own dbinfo, unlike the moves, which use the passed row's DBInfo. Each
        /// Delete records a deleted revision and sets deleted=1.
        /// </summary>
        public void DeleteAll()
        {
            var weedDistributions = Common.WeedDistributions(dbinfo);
            foreach (var weedDistribution in weedDistributions)
            {
                weedDistribution.Delete();
            }
        }
    }
}
