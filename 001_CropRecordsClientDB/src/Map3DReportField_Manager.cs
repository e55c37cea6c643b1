/*
 * Looks up the map3ds rows whose map3did matches a report field's Map3DID and that are not marked
 * deleted. It returns one Map3D for each row found, each built with the field's DBInfo.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class Map3DReportField_Manager
    {
        public static List<Map3D> GetMap3DDetails(Map3DReportField swatMapReportField)
        {
            List<Map3D> items = new List<Map3D>();
            try
            {
                // The deleted=0 condition leaves out soft-deleted maps, even when the field still
                // points at them.
                string sql = "SELECT * FROM map3ds WHERE ((map3did=@map3did) and (deleted=0));";
                using (SQLiteConnection cnn = new SQLiteConnection(swatMapReportField.DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@map3did", swatMapReportField.Map3DID);

                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteWrapper.SRSQLiteDataAdapter dataadapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, swatMapReportField.TimingLogger))
                            {
                                dataadapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        // The id is read back from each row through its text form
                                        // and passed to the Map3D constructor.
                                        Guid map3did = new Guid(row["map3did"].ToString());
                                        items.Add(new Map3D(swatMapReportField.DBInfo, map3did));
                                    }
                                }
                            }
                        }
                    }
                    cnn.Close();
                }
            }
            catch (Exception)
            {
            }
            // Any exception is caught and ignored, so the caller gets an empty list, or the items
            // gathered before the failure, with no error shown.
            return items;
        }
    }
}
