/*
 * Appends the SQL that creates the additiverates table to a caller-supplied list; nothing runs
 * against a database here, and InitializeData makes no change.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class AdditiveRate_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // herbiciderateunit and rate use COLLATE NOCASE, so comparisons on them ignore case, while
        // formulation compares case-sensitively.
        ChangesToMake.Add("CREATE TABLE additiverates(additiverateid GUID NOT NULL,deleted INTEGER default 0,additiveid GUID NOT NULL,herbiciderate REAL DEFAULT 0.0,herbiciderateunit Text COLLATE NOCASE,formulation Text,rate Text COLLATE NOCASE,CONSTRAINT additiverates_pkey PRIMARY KEY (additiverateid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
