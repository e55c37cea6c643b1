/*
 * Returns the air drill types that are not soft-deleted, sorted by drill type, with obsolete ones
 * optionally left out. IDs are read in one query, and each AirDrillType is loaded from its ID
 * after that connection closes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;

namespace CropRecordsClientDB
{
    public static class AirDrillType_Manager
    {
        public static List<AirDrillType> AirDrillTypes(DBInfo dbinfo, bool includeObsolete) 
        {
            var retVal = new List<AirDrillType>();
            // Every exception is swallowed, so a failure returns either an empty list or the
            // objects built up to that point.
            try
            {
                var RowIDs = new List<Guid>();
                string sql = "";
                if (!includeObsolete)
                {
                    sql = "SELECT * FROM airdrilltypes WHERE (deleted = 0) and obsolete=0 order by drilltype";
                }
                else
                {
                    sql = "SELECT * FROM airdrilltypes WHERE (deleted = 0) order by drilltype";
                }

                using (var conn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        using (DataTable dTable = new DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(command))
                            {
                                adapter.Fill(dTable);
                                if (dTable != null && dTable.Rows.Count > 0)
                                {
                                    foreach (DataRow cRow in dTable.Rows)
                                    {
                                        // The ID is parsed from the column's text form, so it does
                                        // not rely on the driver's value type. Text that is not a
                                        // Guid throws FormatException, which is caught below.
                                        var airdrilltypeID = new Guid(cRow["airdrilltypeid"].ToString());
                                        RowIDs.Add(airdrilltypeID);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                foreach (var RowID in RowIDs)
                {
                    // Each constructor runs its own query. If a row vanishes in between, Load
                    // clears that object, and it is still added with an empty ID.
                    retVal.Add(new AirDrillType(dbinfo, RowID));
                }
            }
            catch (System.Exception)
            {
            }


            return retVal;
        }
    }
}
