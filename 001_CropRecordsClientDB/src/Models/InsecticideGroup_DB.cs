/*
 * Appends the CREATE statement for insecticidegroups, a named list ordered by an integer
 * sortorder.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class InsecticideGroup_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // insecticidegroupname has no collation, so comparisons on it are case-sensitive.
        ChangesToMake.Add("CREATE TABLE insecticidegroups(insecticidegroupid GUID NOT NULL,deleted INTEGER DEFAULT 0,sortorder INTEGER DEFAULT 0,insecticidegroupname Text,CONSTRAINT insecticidegroups_pkey PRIMARY KEY (insecticidegroupid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
