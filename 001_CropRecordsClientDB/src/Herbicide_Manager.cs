/*
 * Loads the live rate rows that belong to one herbicide and returns them as HerbicideRate objects
 * sorted by the herbiciderate column. It runs in two phases. First it collects the matching rate
 * IDs inside the shared DatabaseLocker lock on its own connection. Then, after the lock is
 * released, it builds one HerbicideRate per ID from the herbicide's DBInfo.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class Herbicide_Manager
    {
        /// <summary>
        /// A herbicide whose HerbicideID is Guid.Empty skips the query and gets an empty list. Rows
        /// with a nonzero deleted flag are left out, and the SQL ORDER BY sets the order of the
        /// returned list.
        /// </summary>
        public static List<HerbicideRate> HerbicideRates(Herbicide herbicide)
        {
            // get all rate ids for the herbicide
            List<HerbicideRate> HRlist = new List<HerbicideRate>();
            List<Guid> HerbicideRateIDs = new List<Guid>();
            if (herbicide.HerbicideID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {

                    string SQLcommand = "SELECT * FROM herbiciderates WHERE ((herbicideid=@herbicideid) and (deleted=0)) ORDER BY herbiciderate;";
                    using (SQLiteConnection conn = new SQLiteConnection(herbicide.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(SQLcommand, conn))
                        {
                            command.Parameters.AddWithValue("@herbicideid", herbicide.HerbicideID);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, herbicide.TimingLogger))
                            {
                                using (System.Data.DataTable dt = new System.Data.DataTable())
                                {
                                    adapter.Fill(dt);
                                    if (dt != null)
                                    {
                                        foreach (System.Data.DataRow dr in dt.Rows)
                                        {
                                            // The cast requires the herbiciderateid column to come
                                            // back as a Guid.
                                            Guid herbiciderateID = (Guid)dr["herbiciderateid"];
                                            HerbicideRateIDs.Add(herbiciderateID);
                                        }
                                    }
                                }
                            }
                        }
                        conn.Close();

                    }
                }
            }

            // create herbicide rates
            foreach (Guid herbiciderateID in HerbicideRateIDs)
            {
                // Each rate is built only after the connection is closed and the lock is released,
                // so the lock is not held while the objects are created.
                HerbicideRate hr = new HerbicideRate(herbicide.DBInfo, herbiciderateID);
                HRlist.Add(hr);
            }
            return HRlist;


        }
    }
}
