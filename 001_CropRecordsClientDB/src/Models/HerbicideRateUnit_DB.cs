/*
 * Appends the CREATE statement for herbiciderateunits, whose rows name a rate unit with its "of"
 * and "per" parts.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class HerbicideRateUnit_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // The three text columns use COLLATE NOCASE, so lookups by unit name ignore case;
        // sortorder defaults to 0.
        ChangesToMake.Add("CREATE TABLE herbiciderateunits(herbiciderateunitid GUID NOT NULL,deleted INTEGER default 0,herbiciderateunit Text COLLATE NOCASE,unitof Text COLLATE NOCASE,unitper Text COLLATE NOCASE,sortorder INTEGER default 0,CONSTRAINT herbiciderateunits_pkey PRIMARY KEY (herbiciderateunitid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
