/*
 * Holds static helpers for field areas: a case-insensitive name lookup, and extension methods that
 * move an area one place up or down in the list returned by Common.TissueTestFieldAreas. The move
 * methods find the given area in that list by ID and take the item next to it as its neighbour.
 * They then swap the two SortOrder values and save both rows, so each save records a revision and
 * raises an update event. When the two values are equal, the one that should come later is raised
 * by one so the swap still changes the order.
 */
using System;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    public static class TissueTestFieldArea_Manager
    {
        /// <summary>
        /// The fieldarea column is declared COLLATE NOCASE, so the match ignores case; deleted rows
        /// are excluded, the first matching row wins, and Guid.Empty is returned when none match.
        /// </summary>
        public static Guid GetTissueTestFieldAreaIDByName(DBInfo dbinfo, string FieldArea)
        {
            Guid TissueTestFieldAreaID = Guid.Empty;
            // Holds the lock on the DatabaseLocker type, so the lookup does not overlap other code
            // that locks on the same type.
            lock (typeof(DatabaseLocker))
            {
                string strGetTissueTestFieldAreaFromName = "SELECT tissuetestfieldareaid FROM tissuetestfieldareas where fieldarea=@fieldarea and deleted=0";
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strGetTissueTestFieldAreaFromName, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldarea", FieldArea);
                        using (var da = new SRSQLiteDataAdapter(cmd,null))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                TissueTestFieldAreaID = (Guid)dt.Rows[0]["tissuetestfieldareaid"];
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return TissueTestFieldAreaID;
        }

        /// <summary>
        /// Returns false when the area is first in the list or not in it. Example: A(10), B(20);
        /// MoveUp(B) gives B 10 and A 20. With a tie of A(15), B(15), B gets 15 and A gets 16.
        /// </summary>
        public static bool MoveUp(this TissueTestFieldArea TissueTestFieldArea)
        {
            bool bRet = false;
            List<TissueTestFieldArea> TissueTestFieldAreas = Common.TissueTestFieldAreas(TissueTestFieldArea.DBInfo);
            // Tracks the item just before the current one, which becomes the swap partner.
            TissueTestFieldArea lastTissueTestFieldArea = null;
            foreach (TissueTestFieldArea TissueTestFieldAreaCR in TissueTestFieldAreas)
            {
                if (TissueTestFieldAreaCR.TissueTestFieldAreaID == TissueTestFieldArea.TissueTestFieldAreaID)
                {
                    if (lastTissueTestFieldArea == null)
                    {
                        break;
                    }

                    long swapSortOrder = lastTissueTestFieldArea.SortOrder;
                    long currentTissueTestFieldAreaSortOrder = TissueTestFieldArea.SortOrder;
                    // With equal values a plain swap would change nothing, so the area moving down
                    // gets one more.
                    if (swapSortOrder == currentTissueTestFieldAreaSortOrder)
                    {
                        currentTissueTestFieldAreaSortOrder++;
                    }

                    TissueTestFieldArea.SortOrder = swapSortOrder;
                    lastTissueTestFieldArea.SortOrder = currentTissueTestFieldAreaSortOrder;

                    // Saves the caller's object rather than the list item with the same ID; the
                    // list copy is not changed.
                    TissueTestFieldArea.Save();
                    lastTissueTestFieldArea.Save();
                    bRet = true;
                    break;

                }
                lastTissueTestFieldArea = TissueTestFieldAreaCR;
            }
            return bRet;
        }

        /// <summary>
        /// Returns false when the area is last in the list or not in it. Example: A(10), B(20);
        /// MoveDown(A) gives A 20 and B 10. With a tie at 15, B keeps 15 and A gets 16.
        /// </summary>
        public static bool MoveDown(this TissueTestFieldArea TissueTestFieldArea)
        {
            bool bRet = false;
            List<TissueTestFieldArea> TissueTestFieldAreas = Common.TissueTestFieldAreas(TissueTestFieldArea.DBInfo);
            bool gotTissueTestFieldArea = false;
            foreach (TissueTestFieldArea TissueTestFieldAreaCR in TissueTestFieldAreas)
            {
                // This check comes before the ID match, so the swap happens on the item that
                // follows the target.
                if (gotTissueTestFieldArea)
                {
                    long swapSortOrder = TissueTestFieldAreaCR.SortOrder;
                    long currentTissueTestFieldAreaSortOrder = TissueTestFieldArea.SortOrder;
                    if (swapSortOrder == currentTissueTestFieldAreaSortOrder)
                    {
                        // On a tie the area moving down gets one more than its neighbour.
                        swapSortOrder++;
                    }


                    TissueTestFieldAreaCR.SortOrder = currentTissueTestFieldAreaSortOrder;
                    TissueTestFieldArea.SortOrder = swapSortOrder;

                    TissueTestFieldAreaCR.Save();
                    TissueTestFieldArea.Save();
                    bRet = true;
                    break;

                }
                if (TissueTestFieldAreaCR.TissueTestFieldAreaID == TissueTestFieldArea.TissueTestFieldAreaID)
                {
                    gotTissueTestFieldArea = true;
                }
            }
            return bRet;
        }
    }
}
