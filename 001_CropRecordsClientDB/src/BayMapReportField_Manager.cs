/*
 * Looks up the bay map that a report field points at and returns it as a list, skipping bay maps
 * flagged deleted. Matching IDs are gathered first, and the connection is closed before each
 * BayMap is constructed, so those loads use their own connections. Any exception is swallowed, and
 * the method returns whatever it built up to that point, which may be an empty list.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public static class BayMapReportField_Manager
{
    public static List<BayMap> GetBayMapDetails(BayMapReportField bayMapReportField)
    {
        List<BayMap> bayMaps = new List<BayMap>();

        List<Guid> baymapIDs = new List<Guid>();
        try
        {
            // deleted=0 excludes soft-deleted bay maps, so a report field pointing at a deleted
            // map yields an empty list.
            string sqlCmd = $"SELECT * FROM baymaps WHERE ((baymapid=@baymapid) and (deleted=0));";
            using (SQLiteConnection conn = new SQLiteConnection(bayMapReportField.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, conn))
                {
                    cmd.Parameters.AddWithValue("@baymapid", bayMapReportField.BayMapID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, bayMapReportField.TimingLogger))
                        {
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The ID is rebuilt from the column's string form.
                                    Guid baymapID = new Guid(row["baymapid"].ToString());
                                    baymapIDs.Add(baymapID);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            // This runs after the query connection has been closed.
            foreach (Guid baymapID in baymapIDs)
            {
                bayMaps.Add(new BayMap(bayMapReportField.DBInfo, baymapID));
            }
        }
        catch (Exception)
        {
        }
        return bayMaps;
    }

}
