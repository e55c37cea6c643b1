using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The swat map counterpart of BayMaps_Manager's report list.
    /// </summary>
    public static class SwatMap_Manager
    {
        /// <summary>
        /// Only rows matching this one ID that are not deleted are returned, as for bay maps. A
        /// deleted or missing map gives an empty list, and so does any exception.
        /// </summary>
        public static List<SwatMap> SwatMapListsForReport(this Guid swatmapobsID, Farm_Desktop farm)
        {
            List<SwatMap> obs = new List<SwatMap>();
            List<Guid> obsids = new List<Guid>();
            try
            {
                string commandText = "SELECT * FROM swatmaps WHERE ((swatmapid=@swatmapid) and (deleted = 0)) order by datecreatedticks desc;";

                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        command.Parameters.AddWithValue("@swatmapid", swatmapobsID);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dap = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, farm.TimingLogger))
                            {
                                dap.Fill(dt);
                                foreach (DataRow dr in dt.Rows)
                                {
                                    obsids.Add(new Guid(dr["swatmapid"].ToString()));
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                foreach (Guid id in obsids)
                {
                    obs.Add(new SwatMap(farm.DBInfo, id));
                }
            }
            catch (Exception) { }
            return obs;
        }
    }
}
