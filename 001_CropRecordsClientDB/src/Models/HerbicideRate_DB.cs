/*
 * Appends the CREATE statement for herbiciderates, one row per rate of a herbicide.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class HerbicideRate_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // The columns match additiverates except the id names; herbiciderateunit and rate compare
        // without case, formulation with case.
        ChangesToMake.Add("CREATE TABLE herbiciderates(herbiciderateid GUID NOT NULL,deleted INTEGER default 0,herbicideid GUID NOT NULL,herbiciderate REAL DEFAULT 0.0,herbiciderateunit Text COLLATE NOCASE,formulation Text,rate Text COLLATE NOCASE,CONSTRAINT herbiciderates_pkey PRIMARY KEY (herbiciderateid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
