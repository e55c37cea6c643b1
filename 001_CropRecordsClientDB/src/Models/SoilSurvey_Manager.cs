/*
 * Reads soil-survey data in two ways: it finds the center of a shapefile on disk, and it works out
 * which soil survey polygon ids used by fields have no row in the local polygon cache.
 * GetLatLonFromFile loads the whole file into memory and hands the bytes to ShapeFile.
 * GetPolygonsNotDownloaded runs two queries, each on its own connection opened from
 * dbinfo.ConnectionString, and compares the two id lists in memory.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;


namespace CropRecordsClientDB.Models;

public static class SoilSurvey_Manager
{
    /// <summary>
    /// Returns a freshly constructed CRLatLon unchanged when the file is missing or is not a
    /// shapefile. The extension test lowercases the extension and strips dots, so "plot.SHP" gives
    /// ".SHP", then "shp", and matches, while "plot.shx" does not.
    /// </summary>
    public static CRLatLon GetLatLonFromFile(FileInfo fileInfo)
    {
        CRLatLon latLon = new CRLatLon();
        if (fileInfo.Exists)
        {
            if (fileInfo.Extension.ToLower().Replace(".", "") == "shp")
            {
                var bytesshp = File.ReadAllBytes(fileInfo.FullName);
                ShapeFile shps = new ShapeFile();
                shps.SetBytes(ref bytesshp);
                latLon = shps.CenterPoint();
            }
        }
        return latLon;
    }

    public static List<int> GetPolygonsNotDownloaded(DBInfo dbinfo)
    {
        var retval = new List<int>();
        var tempList = new List<int>();

        var foundFields = new List<int>();

        string sqlstatement = "select distinct(polyid) as polyid2 from soilsurveypolygoncaches";
        using (var cn = new SQLiteConnection(dbinfo.ConnectionString))
        {
            cn.Open();
            using (var cm = new SQLiteCommand(sqlstatement, cn))
            {
                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cm, null))
                {
                    using (DataTable dt = new DataTable())
                    {
                        da.Fill(dt);
                        if (dt != null)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // SQLite returns INTEGER columns as Int64, and the unboxing cast
                                // needs exactly that type; Convert.ToInt32 then throws
                                // OverflowException for ids outside the int range.
                                int temp = System.Convert.ToInt32((Int64)dr["polyid2"]);
                                tempList.Add(temp);
                            }
                        }
                    }
                }
            }
            cn.Close();
        }

        // The != 0 filter also drops rows whose soilsurveypolygonid is NULL, since NULL != 0 is
        // not true in SQL; rows are not filtered on the deleted column.
        sqlstatement = "select distinct(soilsurveypolygonid) as polyid2 from fields where fields.soilsurveypolygonid != 0";
        using (var cn = new SQLiteConnection(dbinfo.ConnectionString))
        {
            cn.Open();
            using (var cm = new SQLiteCommand(sqlstatement, cn))
            {
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cm))
                {
                    using (DataTable dt = new DataTable())
                    {
                        da.Fill(dt);
                        if (dt != null)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int temp = System.Convert.ToInt32((Int64)dr["polyid2"]);
                                foundFields.Add(temp);
                            }
                        }
                    }
                }
            }
            cn.Close();
        }

        foreach (int it in foundFields)
        {
            // Keeps only field polygon ids that are absent from the cache. Example: cache {10, 12}
            // and fields {10, 11} give [11]. DISTINCT in the query means each id appears at most
            // once in the result.
            if (!tempList.Contains(it))
            {
                retval.Add(it);
            }
        }
        return retval;
    }
}
