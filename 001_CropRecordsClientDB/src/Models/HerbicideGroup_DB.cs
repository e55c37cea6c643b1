/*
 * Appends the CREATE statement for herbicidegroups, a named list ordered by an integer sortorder.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class HerbicideGroup_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // herbicidegroupname has no collation, so comparisons on it are case-sensitive.
        ChangesToMake.Add("CREATE TABLE herbicidegroups(herbicidegroupid GUID NOT NULL,deleted INTEGER DEFAULT 0,sortorder INTEGER DEFAULT 0,herbicidegroupname Text,CONSTRAINT herbicidegroups_pkey PRIMARY KEY (herbicidegroupid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
