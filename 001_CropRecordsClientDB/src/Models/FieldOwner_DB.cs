/*
 * Appends the CREATE statement for fieldowners, one row per owner share of a field.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class FieldOwner_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // percentage is a REAL defaulting to 0.0; the schema neither bounds it nor makes a field's
        // shares sum to any total.
        ChangesToMake.Add("CREATE TABLE fieldowners(fieldownerid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,companyid GUID NOT NULL,ownername Text,percentage REAL DEFAULT 0.0,CONSTRAINT fieldowners_pkey PRIMARY KEY (fieldownerid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
