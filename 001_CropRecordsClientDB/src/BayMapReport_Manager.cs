/*
 * Reads lists of rows from SQLite and turns each one into a loaded object: the non-deleted bay map
 * reports of a farm, and the non-deleted field rows of one report. Both methods first collect the
 * matching IDs on one connection and close it. They then construct each object by its ID. Any
 * exception is caught and discarded, so callers get whatever list was built up to that point,
 * possibly empty.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    public static class BayMapReport_Manager
    {
        #region "GET TOP LEVEL LIST OF ROWS LIKE:  Field/Farms"
        /// <summary>
        /// Filters on the farm's FarmID and deleted = 0 in SQL. For example, three live rows and
        /// one soft-deleted row for the farm give a list of three reports.
        /// </summary>
        public static List<BayMapReport> GetBayMapReports(Farm_Desktop farm1, bool includeObsolete)
        {
            List<BayMapReport> returnList = new List<BayMapReport>();
            List<Guid> TheGuids = new List<Guid>();

            try
            {
                string query = "SELECT * FROM baymapreports WHERE farmid=@farmid and deleted = 0;";

                using (SQLiteConnection conn = new SQLiteConnection(farm1.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farm1.FarmID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, farm1.TimingLogger))
                            {
                                dataAdapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID column is read through its string form and parsed
                                        // into a Guid.
                                        Guid baymapreportID = new Guid(dr["baymapreportid"].ToString());
                                        TheGuids.Add(baymapreportID);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // Objects are built after the listing connection is closed, so each BayMapReport
                // load opens its own connection. A report whose row disappeared in between comes
                // back cleared, with an empty ID.
                foreach (Guid g in TheGuids)
                {
                    returnList.Add(new BayMapReport(farm1.DBInfo, g));
                }
            }
            catch (Exception)
            {
            }
            return returnList;
        }
        #endregion
        #region "METHODS RELATED TO GETTING ROWS IN OTHER TABLE WHOSE PARENT IS THIS OBJECT"
        /// <summary>
        /// Extension method on BayMapReport. It selects field rows by the report's ID with deleted
        /// = 0, using the report's DBInfo connection string and TimingLogger.
        /// </summary>
        public static List<BayMapReportField> BayMapReportFields(this BayMapReport bayMapReport, bool includeObsolete)
        {
            List<BayMapReportField> returnList = new List<BayMapReportField>();
            List<Guid> TheGuids = new List<Guid>();
            try
            {
                string query = "SELECT * FROM baymapreportfields WHERE ((baymapreportid=@baymapreportid) and (deleted = 0));";

                using (SQLiteConnection conn = new SQLiteConnection(bayMapReport.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@baymapreportid", bayMapReport.BayMapReportID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, bayMapReport.TimingLogger))
                            {
                                dataAdapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid baymapreportfieldID = new Guid(dr["baymapreportfieldid"].ToString());
                                        TheGuids.Add(baymapreportfieldID);
                                    }
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // Each BayMapReportField is constructed from its ID with the report's DBInfo.
                foreach (Guid g in TheGuids)
                {
                    returnList.Add(new BayMapReportField(bayMapReport.DBInfo, g));
                }
            }
            catch (Exception)
            {
            }
            return returnList;
        }
        #endregion
    }

}
