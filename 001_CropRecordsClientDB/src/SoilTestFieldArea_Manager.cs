/*
 * Offers name queries and reordering for soil test field areas. Name lookups go straight to SQLite
 * under the DatabaseLocker lock; the object lookup reuses the ID lookup and then loads the full
 * row. MoveUp and MoveDown walk the list from Common.SoilTestFieldAreas. They swap SortOrder with
 * the row just before or after the given one and save both rows.
 */
using System;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestFieldArea_Manager
    {
        /// <summary>
        /// Returns the ID of the first non-deleted row whose fieldarea matches, ignoring case
        /// through the column's NOCASE collation, or Guid.Empty when none matches. With duplicate
        /// names, the first row SQLite returns wins.
        /// </summary>
        public static Guid GetSoilTestFieldAreaIDByName(DBInfo dbinfo, string FieldArea)
        {
            var Result = Guid.Empty;
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT soiltestfieldareaid FROM soiltestfieldareas where fieldarea=@fieldarea and deleted=0";
                using (SQLiteConnection connection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@fieldarea", FieldArea);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, null))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Result = (Guid)dt.Rows[0]["soiltestfieldareaid"];
                            }
                        }
                    }
                    connection.Close();
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns null when no row matches; otherwise returns a freshly loaded row.
        /// </summary>
        public static SoilTestFieldArea GetSoilTestFieldAreaByName(DBInfo dbinfo, string FieldArea)
        {
            SoilTestFieldArea Result = null; 
            var si = GetSoilTestFieldAreaIDByName(dbinfo,FieldArea); 
            if (si != Guid.Empty)
            {
                Result = new SoilTestFieldArea(dbinfo, si);
            }
            return Result; 
        }

        /// <summary>
        /// Swaps SortOrder with the row listed just before this one and returns false if this row
        /// is first or absent. Different values trade places: 3 and 8 become 8 and 3. Equal values
        /// are split by giving the earlier row one more, so 5 and 5 become 5 for this row and 6 for
        /// the other.
        /// </summary>
        public static bool MoveUp(this SoilTestFieldArea SoilTestFieldArea)
        {
            var result = false;
            var soiltestfieldareas = Common.SoilTestFieldAreas(SoilTestFieldArea.DBInfo);
            SoilTestFieldArea soiltestareaBelow = null;
            foreach (var soiltestfieldarea in soiltestfieldareas)
            {
                if (soiltestfieldarea.SoilTestFieldAreaID == SoilTestFieldArea.SoilTestFieldAreaID)
                {
                    if (soiltestareaBelow == null)
                    {
                        break;
                    }
                    var valuebelow = soiltestareaBelow.SortOrder;
                    var newvalue = SoilTestFieldArea.SortOrder;
                    if (valuebelow == newvalue) { newvalue++; }
                    SoilTestFieldArea.SortOrder = valuebelow;
                    soiltestareaBelow.SortOrder = newvalue;
                    // Save() records a new revision for each of the two changed rows.
                    SoilTestFieldArea.Save();
                    soiltestareaBelow.Save();
                    result = true;
                    break; 
                }
                soiltestareaBelow = soiltestfieldarea;
            }
            return result;
        }

        /// <summary>
        /// Swaps SortOrder with the row listed just after this one and returns false if this row is
        /// last or absent. Equal values are split by giving this row one more: 7 and 7 become 7 for
        /// the next row and 8 for this one.
        /// </summary>
        public static bool MoveDown(this SoilTestFieldArea SoilTestFieldArea)
        {
            var result = false;
            var soiltestfieldareas = Common.SoilTestFieldAreas(SoilTestFieldArea.DBInfo);
            var found = false;
            foreach (var soiltestfieldarea in soiltestfieldareas)
            {
                // The found flag makes the loop act on the item after the match.
                if (found == true)
                {
                    var valueabove = soiltestfieldarea.SortOrder;
                    var newvalue = SoilTestFieldArea.SortOrder;
                    if (valueabove == newvalue) { valueabove++; }
                    soiltestfieldarea.SortOrder = newvalue;
                    SoilTestFieldArea.SortOrder = valueabove;
                    soiltestfieldarea.Save();
                    SoilTestFieldArea.Save();
                    result = true;
                    break;
                }

                if (soiltestfieldarea.SoilTestFieldAreaID == SoilTestFieldArea.SoilTestFieldAreaID)
                {
                    found = true; 
                }
            }
            return result;
        }

    }
}
