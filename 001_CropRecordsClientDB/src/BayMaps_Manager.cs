/*
 * Adds lookup helpers that return BayMap objects from the baymaps table, plus the event arguments
 * type for bay map changes. Each helper runs one query for the IDs of rows not marked deleted,
 * newest first by datecreatedticks, and closes that connection. It then builds each BayMap through
 * its loading constructor, so every result costs one more query. Exceptions are caught, and the
 * method returns whatever list has been filled so far, which may be empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Identifies the changed map and the field it belongs to.
    /// </summary>
    public class BayMap_EventArgs : CR_EventArgs
    {
        public Guid BayMapID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
    }

    public static class BayMaps_Manager
    {
        /// <summary>
        /// Extension on Field: returns the non-deleted maps for this field, newest first.
        /// </summary>
        public static List<BayMap> BayMapLists(this Field field, bool includeObsolete)
        {
            List<BayMap> baymaps = new List<BayMap>();
            List<Guid> baymapids = new List<Guid>();
            try
            {

                string commandText = "SELECT * FROM baymaps WHERE ((fieldid=@fieldid) and (deleted = 0)) order by datecreatedticks desc;";

                using (SQLiteConnection conn = new SQLiteConnection(field.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        command.Parameters.AddWithValue("@fieldid", field.FieldID);
                        using(DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dap = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, field.TimingLogger))
                            {

                                dap.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID is parsed from the string form of the column.
                                        Guid uid = new Guid(dr["baymapid"].ToString());
                                        baymapids.Add(uid);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                // Loading happens after the connection is closed; each BayMap opens its own
                // connection in Load.
                foreach (Guid id in baymapids)
                {
                    baymaps.Add(new BayMap(field.DBInfo, id));
                }

            }
            catch (Exception) { }
            return baymaps;
        }

        /// <summary>
        /// Extension on a bay map ID: returns the non-deleted rows with that ID as a list, which is
        /// empty when the map is deleted or missing.
        /// </summary>
        public static List<BayMap> BayMapListsForReport(this Guid baymapobsID, Farm_Desktop farm)
        {
            List<BayMap> obs = new List<BayMap>();
            List<Guid> obsids = new List<Guid>();
            try
            {

                string commandText = "SELECT * FROM baymaps WHERE ((baymapid=@baymapid) and (deleted = 0)) order by datecreatedticks desc;";

                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(commandText, conn))
                    {
                        command.Parameters.AddWithValue("@baymapid", baymapobsID);
                        using (DataTable dt = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dap = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, farm.TimingLogger))
                            {

                                dap.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid uid = new Guid(dr["baymapid"].ToString());
                                        obsids.Add(uid);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }
                foreach (Guid id in obsids)
                {
                    obs.Add(new BayMap(farm.DBInfo, id));
                }

            }
            catch (Exception) { }
            return obs;
        }
    }
}
