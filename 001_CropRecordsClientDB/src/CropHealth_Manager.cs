/*
 * Extension methods that reorder crop health rows by swapping SortOrder with a neighbour in the
 * list from Common.CropHealths, and that soft-delete every row.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class CropHealth_Manager
    {
        /// <summary>
        /// Swaps with the entry just before this one in the list. Returns false when this row is
        /// first or is not in the list. If both orders are equal, for example 5 and 5, this row
        /// takes 5 and the previous row takes 6, so the two stay distinct.
        /// </summary>
        public static bool MoveUp(this CropHealth cropHealth)
        {
            bool ret = false;
            List<CropHealth> obvaTraperties = Common.CropHealths(cropHealth.DBInfo);

            CropHealth prevcropHealth = null;
            foreach (var t in obvaTraperties)
            {
                if (t.CropHealthID == cropHealth.CropHealthID)
                {
                    if (prevcropHealth == null) break;
                    var prevord = prevcropHealth.SortOrder;
                    var ord = cropHealth.SortOrder;
                    if (prevord == ord)
                    {
                        ord++;
                    }
                    cropHealth.SortOrder = prevord;
                    prevcropHealth.SortOrder = ord;

                    cropHealth.Save();
                    prevcropHealth.Save();
                    ret = true;
                    break;
                }
                prevcropHealth = t;
            }
            return ret;
        }

        /// <summary>
        /// Swaps with the entry just after this one. Returns false when this row is last or is
        /// missing. If the orders are equal, for example 7 and 7, the next row keeps 7 and this row
        /// gets 8.
        /// </summary>
        public static bool MoveDown(this CropHealth cropHealth)
        {
            bool ret = false;
            List<CropHealth> obvaTraperties = Common.CropHealths(cropHealth.DBInfo);

            bool found = false;
            foreach (var t in obvaTraperties)
            {
                if (found)
                {
                    var ord = t.SortOrder;
                    var prevord = cropHealth.SortOrder;
                    if (ord == prevord)
                    {
                        ord++;
                    }

                    t.SortOrder = prevord;
                    cropHealth.SortOrder = ord;

                    t.Save();
                    cropHealth.Save();
                    ret = true;
                    break;
                }
                if (t.CropHealthID == cropHealth.CropHealthID)
                {
                    found = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Each row goes through Delete, so each one gets its own deleted revision and Destroy
        /// event.
        /// </summary>
        public static void DeleteAll(DBInfo dbinfo)
        {
            var crophealths = Common.CropHealths(dbinfo);
            foreach (var c in crophealths)
            {
                c.Delete();
            }
        }
    }
}
