/*
 * Appends the CREATE statement for harvestoperationtypes, a list of harvest operation types with a
 * sort order and an obsolete flag.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class HarvestOperationType_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // description uses COLLATE NOCASE, so matching on it ignores case; sortorder, deleted and
        // obsolete all default to 0.
        ChangesToMake.Add("CREATE TABLE harvestoperationtypes(harvestoperationtypeid GUID NOT NULL,sortorder integer DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,description Text COLLATE NOCASE,CONSTRAINT harvestoperationtypes_pkey PRIMARY KEY (harvestoperationtypeid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
