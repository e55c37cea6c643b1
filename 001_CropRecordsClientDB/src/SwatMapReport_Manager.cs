/*
 * Static queries that list swat map reports and their fields from SQLite. Each method opens its
 * own connection from the caller's DBInfo and fills a DataTable with the matching rows where
 * deleted = 0. It then turns every row's ID into a new report or field object built from that
 * DBInfo. Results come back as a list, which is empty when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SwatMapReport_Manager
    {
        /// <summary>
        /// Returns every row of swatmapreports with deleted = 0. The farm only supplies the
        /// connection string and the timing logger, because the query has no farm filter.
        /// </summary>
        public static List<SwatMapReport> GetSwatMapReports(Farm_Desktop farm, bool includeObsolete)
        {

            var rv = new List<SwatMapReport>();
            // Any exception ends the query, and the caller gets whatever reports were added before
            // it, possibly none.
            try
            {
                var command = "SELECT * FROM swatmapreports WHERE  deleted = 0;";

                using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                         
                    
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, conn))
                    {


                        using (DataTable dt = new DataTable())
                        {
                            using (var SQLiteDataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                SQLiteDataAdapter.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID column is read through ToString and parsed, so
                                        // this works whether the adapter returns a Guid or its
                                        // text form.
                                        Guid id = new Guid(dr["swatmapreportid"].ToString());
                                        rv.Add(new SwatMapReport(farm.DBInfo, id));
                                    }
                                }

                            }
                        }
                        
                    }
                    conn.Close();
                }
            }
            catch (Exception)
            {
            }

            return rv;


        }

        /// <summary>
        /// Lists the non-deleted field rows whose swatmapreportid equals the given report's
        /// SwatMapReportID, using the report's own DBInfo and timing logger. An exception ends in
        /// the same partial-list return as above.
        /// </summary>
        public static List<SwatMapReportField> GetSwatMapReportFields(SwatMapReport swatMapReport, bool includeObsolete)
        {

            var rv = new List<SwatMapReportField>();
            try
            {
                var command = "SELECT * FROM swatmapreportfields WHERE ((swatmapreportid=@swatmapreportid) and (deleted = 0));";

                using (SQLiteConnection conn = new SQLiteConnection(swatMapReport.DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, conn))
                    {
                        cmd.Parameters.AddWithValue("@swatmapreportid", swatMapReport.SwatMapReportID);

                        using (DataTable dt = new DataTable())
                        {
                            using (var SQLiteDataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, swatMapReport.TimingLogger))
                            {

                                SQLiteDataAdapter.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid id = new Guid(dr["swatmapreportfieldid"].ToString());
                                        rv.Add(new SwatMapReportField(swatMapReport.DBInfo, id));
                                    }
                                }

                            }

                        }
                    }
                    conn.Close();
                }
            }
            catch (Exception)
            {
            }

            return rv;


        }
    }
}
