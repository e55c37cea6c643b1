/*
 * Reorders weed severities by swapping sort order values with a neighbour in the list returned by
 * Common.WeedSeverities, and can soft-delete every entry in that list. Both rows of a swap are
 * saved through Save(), so each move records two revisions and raises two Update events.
 */
using System.Collections.Generic;
using CropRecordsPCL;
namespace CropRecordsClientDB
{
    [SRDISingleton]
    public class WeedSeverity_Manager
    {
        DBInfo dbInfo;

        public WeedSeverity_Manager(DBInfo dbinfo)
        {
            dbInfo = dbinfo;
        }

        /// <summary>
        /// Returns false when the item is first in the list or not in it. Example: previous 100 and
        /// current 200 become 200 and 100. If both are 100, the current row gets 100 and the
        /// previous row 101.
        /// </summary>
        public bool MoveUp(WeedSeverity weedSeverity)
        {
            bool blnReturn = false;
            List<WeedSeverity> Weedseveritys = Common.WeedSeverities(weedSeverity.DBInfo);
            WeedSeverity wsPrevious = null;
            foreach (WeedSeverity ws in Weedseveritys)
            {
                if (ws.WeedSeverityID == weedSeverity.WeedSeverityID)
                {
                    if (wsPrevious != null)
                    {
                        var PreviousSortStage = wsPrevious.SortOrder;
                        var CurrentSortStage = weedSeverity.SortOrder;

                        // The bump keeps the two rows from ending with equal values after the
                        // swap.
                        if (PreviousSortStage == CurrentSortStage)
                            CurrentSortStage++;

                        weedSeverity.SortOrder = PreviousSortStage;
                        wsPrevious.SortOrder = CurrentSortStage;

                        weedSeverity.Save();
                        wsPrevious.Save();
                        blnReturn = true;
                    }
                    break;
                }

                wsPrevious = ws;
            }
            return blnReturn;
        }


        /// <summary>
        /// Returns false when the item is last in the list or not found. Example: current 100 and
        /// next 200 become 200 and 100. With both at 100, the next row gets 100 and the moved row
        /// 101.
        /// </summary>
        public bool MoveDown(WeedSeverity weedSeverity)
        {
            bool blnReturn = false;
            List<WeedSeverity> Weedseveritys = Common.WeedSeverities(weedSeverity.DBInfo);
            var GetNext = false;
            foreach (WeedSeverity ws in Weedseveritys)
            {
                if (GetNext)
                {

                    var NextSortStage = ws.SortOrder;
                    var CurrentSortStage = weedSeverity.SortOrder;

                    if (NextSortStage == CurrentSortStage)
                        NextSortStage++;

                    ws.SortOrder = CurrentSortStage;
                    weedSeverity.SortOrder = NextSortStage;


                    ws.Save();

                    weedSeverity.Save();
                    blnReturn = true;
                    break;
                }
                // The flag is set after the check above, so the loop stops at the entry that
                // follows the match.
                if (ws.WeedSeverityID == weedSeverity.WeedSeverityID)
                    GetNext = true;
            }
            return blnReturn;
        }

        /// <summary>
        /// Each Delete records a deleted revision and raises a Destroy event.
        /// </summary>
        public void DeleteAll()
        {
            foreach (var Item in Common.WeedSeverities(dbInfo))
            {
                Item.Delete();
            }
        }
    }
}
