/*
 * Lists the air drill fert placements not marked deleted, optionally leaving out obsolete ones. It
 * first reads the ID column in fertplacement order and closes the connection. It then builds one
 * AirDrillFertPlacement per ID with the loading constructor, keeping that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class AirDrillFertPlacement_Manager
    {
        public static List<AirDrillFertPlacement> AirDrillFertPlacements(DBInfo dbinfo, bool includeObsolete)
        {
            List<AirDrillFertPlacement> dtPlacements = new List<AirDrillFertPlacement>();
            List<Guid> lstGuids = new List<Guid>();
            try
            {
                string sqlSelect = "";
                // Deleted rows are excluded in both cases; includeObsolete only decides whether
                // rows with obsolete=1 are kept.
                if (!includeObsolete)
                {
                    sqlSelect = "SELECT * FROM airdrillfertplacements WHERE (deleted = 0) and obsolete=0 order by fertplacement";
                }
                else
                {
                    sqlSelect = "SELECT * FROM airdrillfertplacements WHERE (deleted = 0) order by fertplacement";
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
                                        // new Guid(string) throws FormatException on text that is
                                        // not a GUID, and the catch below then ends the whole
                                        // listing.
                                        Guid unitid = new Guid(dr["airdrillfertplacementid"].ToString());
                                        lstGuids.Add(unitid);
                                    }
                                }
                            }
                        }
                    }
                    connection.Close();
                }
                // Objects are built after the connection is closed, so this connection is not held
                // open while each one loads.
                foreach (Guid fGuid in lstGuids)
                {
                    dtPlacements.Add(new AirDrillFertPlacement(dbinfo, fGuid));
                }
            }
            catch (Exception)
            {
            }
            // Any exception stops the work silently and returns the placements added so far. That
            // is an empty list if the error came while reading IDs.
            return dtPlacements;
        }
    }
}
