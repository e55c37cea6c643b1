/*
 * Adds a HerbicideRates extension method to Herbicide. It selects the ids of the herbicide's rows
 * in herbiciderates whose deleted flag is 0. Each id is wrapped in a HerbicideRate built from the
 * herbicide's DBInfo. Only ids are selected here, so anything else a HerbicideRate holds comes
 * from its own constructor.
 */
using CropRecordsClientDB.Models;
using CropRecordsClientDB.Models.Herbicides;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Dynamic;
using System.Runtime.CompilerServices;

namespace CropRecordsClientDB.Models.Herbicides
{
    public static class HerbicideRate_Manager
    {
        public static List<HerbicideRate> HerbicideRates(this Herbicide herbicide)
        {
            List<HerbicideRate> retval = new List<HerbicideRate>();
            // An empty HerbicideID returns an empty list without opening a connection.
            if (herbicide.HerbicideID != Guid.Empty)
            {
                // Rows whose deleted flag is anything other than 0 are left out.
                var query = @"SELECT herbiciderateid FROM herbiciderates WHERE herbicideid=@herbicideid and deleted=0";
                using (SQLiteConnection cn = new SQLiteConnection(herbicide.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        cmd.Parameters.AddWithValue("@herbicideid", herbicide.HerbicideID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, herbicide.TimingLogger))
                            {
                                dataAdapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The id passes through ToString and the Guid string
                                        // constructor, which throws FormatException if the text is
                                        // not a GUID.
                                        var herbicideRateID = new Guid(dr["herbiciderateid"].ToString());
                                        HerbicideRate herbicideRate = new HerbicideRate(herbicide.DBInfo, herbicideRateID);
                                        retval.Add(herbicideRate);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            }
            return retval;
        }
    }
}
