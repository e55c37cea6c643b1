/*
 * Lists the opener widths that are not soft-deleted, and can include obsolete ones as well. It
 * reads only the IDs in one query, closes that connection, and then builds each object through the
 * loading constructor, so N rows cost 1 + N queries.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using static CropRecordsClientDB.FieldManager;

namespace CropRecordsClientDB
{
    public static class AirDrillOpenerWidth_Manager
    {
        public static List<AirDrillOpenerWidth> AirDrillOpenerWidths(DBInfo dbinfo, Boolean includeObsolete)
        {
            var list = new List<AirDrillOpenerWidth>();
            var idlist = new List<Guid>();
            try
            {
                var cmdText = "";
                // When includeObsolete is false, obsolete = 0 is added to the deleted = 0 filter.
                if (!includeObsolete)
                {
                    cmdText = "SELECT * FROM airdrillopenerwidths WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    cmdText = "SELECT * FROM airdrillopenerwidths WHERE (deleted = 0)";
                }

                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(cmdText, conn))
                    {
                        using (var dt = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(command, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        // Each ID is parsed from the column's string form. A value
                                        // that Guid cannot parse throws before any object has been
                                        // built.
                                        var id = new Guid(row["airdrillopenerwidthid"].ToString());
                                        idlist.Add(id);
                                    }
                                }
                            }
                        }


                    }
                    conn.Close();
                }
                foreach (var id in idlist)
                {
                    list.Add(new AirDrillOpenerWidth(dbinfo, id));
                }
            }
            catch (Exception)
            {

            }
            // After an exception the list is returned as built so far. It is empty if the query or
            // parsing failed, and partial if a later load failed.
            return list;
        }
    }
}
