/*
 * Appends the CREATE statement for fieldmaps, whose rows link a field to a file reference; the
 * other two methods add no statements.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class FieldMap_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // Both fieldid and filereferenceid must be non-null, and datecreated is an INTEGER
        // defaulting to 0.
        ChangesToMake.Add("CREATE TABLE fieldmaps(fieldmapid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,filereferenceid GUID NOT NULL,notes Text,datecreated INTEGER DEFAULT 0,CONSTRAINT fieldmaps_pkey PRIMARY KEY (fieldmapid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
