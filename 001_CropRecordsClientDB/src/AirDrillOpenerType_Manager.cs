/*
 * Lists the air drill opener types not marked deleted, optionally including obsolete ones. It
 * reads the IDs first and closes the connection, then loads each one through the
 * AirDrillOpenerType ID constructor. The query has no ORDER BY, so the order is whatever SQLite
 * returns.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class AirDrillOpenerType_Manager
    {
        public static List<AirDrillOpenerType> AirDrillOpenerTypes(DBInfo dbinfo, bool includeObsolete)
        {
            List<AirDrillOpenerType> dtUnits = new List<AirDrillOpenerType>();
            List<Guid> lstGuids = new List<Guid>();
            try
            {
                string sqlSelect = "";
                // Deleted rows are always left out; includeObsolete only adds the rows with
                // obsolete=1.
                if (!includeObsolete)
                {
                    sqlSelect = "SELECT * FROM airdrillopenertypes WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    sqlSelect = "SELECT * FROM airdrillopenertypes WHERE (deleted = 0)";
                }
                using (SQLiteConnection connection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sqlSelect, connection))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter sqlite_da = new SRSQLiteDataAdapter(command, null))
                            {
                                sqlite_da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // A value that does not parse as a GUID throws
                                        // FormatException and ends the listing through the catch
                                        // below.
                                        Guid unitid = new Guid(dr["airdrillopenertypeid"].ToString());
                                        lstGuids.Add(unitid);
                                    }
                                }
                            }
                        }
                    }
                    connection.Close();
                }
                // Each constructor call opens its own connection and runs its own query to load
                // the row, so N IDs cost N further queries.
                foreach (Guid fGuid in lstGuids)
                {
                    dtUnits.Add(new AirDrillOpenerType(dbinfo, fGuid));
                }
            }
            catch (Exception )
            {
                // On any exception this writes a console message and returns the types loaded so
                // far. An error during the read returns an empty list.
                Console.WriteLine("Error in AirDrillOpenerType_Manager AirDrillOpenerTypes");
            }
            return dtUnits;
        }
    }
}
