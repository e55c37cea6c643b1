/*
 * Appends the CREATE statement for producttypes, a named list ordered by sortorder.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class ProductType_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // sortorder and deleted both default to 0.
        ChangesToMake.Add("CREATE TABLE producttypes(producttypeid GUID NOT NULL,deleted INTEGER DEFAULT 0,sortorder INTEGER DEFAULT 0,producttypename Text,CONSTRAINT producttypes_pkey PRIMARY KEY (producttypeid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
