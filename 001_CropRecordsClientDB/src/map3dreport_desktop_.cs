/*
 * Adds query helpers to Map3DReport and defines the event arguments for its change notifications.
 * Each helper opens its own SQLite connection from the report's DBInfo, runs a parameterized query
 * keyed by Map3DReportID, and turns every returned ID into a freshly constructed object.
 * Map3DReportObservations returns the report's live Map3D records ordered by field name.
 * GetMap3DReportFields returns its live report-field rows.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Carries the report and farm IDs of a changed map-3D report; both default to Guid.Empty.
    /// </summary>
    public class Map3DReport_EventArgs : CR_EventArgs
    {
        public Guid Map3DReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Map3DReport_EventArgs() { }
    }
    
    public static class Map3DReport_Manager
    {
        /// <summary>
        /// Because of the inner join, only map3ds rows whose fieldid matches a row in fields are
        /// returned, and the deleted filter applies to map3ds. There is no try block here, so query
        /// or conversion errors reach the caller.
        /// </summary>
        public static List<Map3D> Map3DReportObservations(this Map3DReport fieldScoutingReport)
        {
            var swatMapReports = new List<Map3D>();

            var query = "SELECT fields.fieldname, map3ds.map3did FROM map3ds INNER JOIN fields on fields.fieldid = map3ds.fieldid WHERE map3dreportid=@map3dreportid and map3ds.deleted=0 ORDER BY fields.fieldname;";

            using (SQLiteConnection sqlconn = new SQLiteConnection(fieldScoutingReport.DBInfo.ConnectionString))
            {                
                sqlconn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, sqlconn))
                {
                    cmd.Parameters.AddWithValue("@map3dreportid", fieldScoutingReport.Map3DReportID);

                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, fieldScoutingReport.TimingLogger))
                        {
                            sda.Fill(dt);
                            if (dt != null)
                            {
                                // The rows are reordered by fieldname through
                                // ToNaturalNumericOrder before being read. The reordered table is
                                // disposed after the loop, by which point the Map3D objects have
                                // already been built.
                                using (var dtOrdered = dt.ToNaturalNumericOrder("fieldname"))
                                {
                                    if (dtOrdered.Rows.Count > 0)
                                    {
                                        foreach (var row in dtOrdered.Rows)
                                        {
                                            // Each ID builds a new Map3D with the report's DBInfo;
                                            // an empty result simply returns an empty list.
                                            var map3dId = (Guid)((System.Data.DataRow)row)["map3did"];
                                            swatMapReports.Add(new Map3D(fieldScoutingReport.DBInfo, map3dId));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                sqlconn.Close();
            }            
            return swatMapReports;
        }
        /// <summary>
        /// Any exception is swallowed and the list gathered so far is returned, so a failure
        /// part-way yields a partial or empty list rather than an error.
        /// </summary>
        public static List<Map3DReportField> GetMap3DReportFields(this Map3DReport swatMapReport)
        {
            var swatMapReportFields = new List<Map3DReportField>();
            try
            {
                string query = "SELECT * FROM map3dreportfields WHERE ((map3dreportid=@map3dreportid) and (deleted = 0));";

                using (SQLiteConnection sqlconn = new SQLiteConnection(swatMapReport.DBInfo.ConnectionString))
                {
                    sqlconn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, sqlconn))
                    {
                        cmd.Parameters.AddWithValue("@map3dreportid", swatMapReport.Map3DReportID);

                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, swatMapReport.TimingLogger))
                            {
                                sda.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            // The ID is parsed from the column's text form, so a
                                            // value that is not a GUID string throws, and the
                                            // catch ends the scan.
                                            var fieldID = new Guid(dr[@"map3dreportfieldid"].ToString());
                                            swatMapReportFields.Add(new Map3DReportField(swatMapReport.DBInfo, fieldID));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    sqlconn.Close();
                }                
            }
            catch (Exception)
            {
            }
            
            return swatMapReportFields;
        }
        
       
    }
}
