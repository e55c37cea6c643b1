/*
 * Appends the CREATE statement for inoculants plus one update that adds the standardrates column.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class Inoculant_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        ChangesToMake.Add("CREATE TABLE inoculants(inoculantid GUID NOT NULL,deleted INTEGER DEFAULT 0,inoculantname Text COLLATE NOCASE,inoculanttype Text COLLATE NOCASE,standardrates Text COLLATE NOCASE,CONSTRAINT inoculants_pkey PRIMARY KEY (inoculantid));");
    }
    public static void Update1(List<string> ChangesToMake)
    {
        // ADD COLUMN without a DEFAULT leaves existing rows NULL, so the UPDATE that follows sets
        // standardrates to '' for them; later inserts that omit it still store NULL.
        ChangesToMake.Add("ALTER TABLE inoculants ADD COLUMN standardrates TEXT");
        ChangesToMake.Add("UPDATE inoculants SET standardrates=''");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
