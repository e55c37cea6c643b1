/*
 * Reorders herbicide groups by swapping a group's SortOrder with that of its neighbour in the list
 * that Common.HerbicideGroups returns for the same DBInfo. Both groups are then saved with Save(),
 * which records a revision for each.
 */
using System;
using System.Collections.Generic;

using System.Security.Cryptography;

using NLog;
using CropRecordsPCL.Models;


using CropRecordsPCL;

using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class HerbicideGroup_Manager
    {



        /// <summary>
        /// Returns false when the group is first in the list or is not in it. When both sort orders
        /// are equal, the previous group gets one more: with previous 100 and this 100, this
        /// becomes 100 and previous 101. The caller's instance is changed, not its copy in the
        /// list, and the Save results are ignored.
        /// </summary>
        public static Boolean MoveUp(this HerbicideGroup herbicideGroup)
        {



            Boolean result = false;
            List<HerbicideGroup> Groups = Common.HerbicideGroups(herbicideGroup.DBInfo);



            HerbicideGroup lastHerbicideGroup = null;

            foreach (HerbicideGroup hg in Groups)
            {
                if (hg.HerbicideGroupID == herbicideGroup.HerbicideGroupID)
                {
                    if (lastHerbicideGroup == null)
                        break;

                    Int64 sort1 = lastHerbicideGroup.SortOrder;
                    Int64 sort2 = herbicideGroup.SortOrder;
                    if (sort1 == sort2)
                        sort2++;

                    herbicideGroup.SortOrder = sort1;
                    lastHerbicideGroup.SortOrder = sort2;

                    herbicideGroup.Save();
                    lastHerbicideGroup.Save();

                    result = true;

                    break;
                }
                lastHerbicideGroup = hg;
            }



            return result;
        }


        /// <summary>
        /// Mirrors MoveUp using the following group, and returns false when the group is last or
        /// not in the list. With this 200 and next 200, the next group ends at 200 and this group
        /// at 201.
        /// </summary>
        public static Boolean MoveDown(this HerbicideGroup herbicideGroup)
        {



            Boolean result = false;
            List<HerbicideGroup> Groups = Common.HerbicideGroups(herbicideGroup.DBInfo);



            bool found = false;

            foreach (HerbicideGroup hg in Groups)
            {
                if (found)
                {
                    Int64 sort1 = hg.SortOrder;
                    Int64 sort2 = herbicideGroup.SortOrder;
                    if (sort1 == sort2)
                        sort1++;

                    hg.SortOrder = sort2;
                    herbicideGroup.SortOrder = sort1;

                    hg.Save();
                    herbicideGroup.Save();

                    result = true;

                    break;

                }
                if (hg.HerbicideGroupID == herbicideGroup.HerbicideGroupID)
                {
                    found = true;
                }
            }



            return result;
        }
    }
}
