/*
 * Appends the CREATE statement for soilsurveypolygoncaches, which stores polygon JSON per polygon
 * id.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;


namespace CropRecordsClientDB.Models;

public static class SoilSurveyPolygonCache_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // polyid is an INTEGER key, not a GUID, matching the fields.soilsurveypolygonid values
        // SoilSurvey_Manager compares against it.
        ChangesToMake.Add("CREATE TABLE soilsurveypolygoncaches(polyid INTEGER NOT NULL,polygonjson text,CONSTRAINT soilsurveypolygoncaches_pkey PRIMARY KEY (polyid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
