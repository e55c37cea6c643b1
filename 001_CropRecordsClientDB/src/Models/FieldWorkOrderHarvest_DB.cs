/*
 * Appends the CREATE statement for fieldworkorderharvests, whose rows belong to a field work order
 * through a non-null fieldworkorderid.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class FieldWorkOrderHarvest_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // description and harvestoperationtype have no collation, so comparisons on them are
        // case-sensitive.
        ChangesToMake.Add("CREATE TABLE fieldworkorderharvests(fieldworkorderharvestid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldworkorderid GUID NOT NULL,notes Text,description Text,harvestoperationtype Text,CONSTRAINT fieldworkorderharvests_pkey PRIMARY KEY (fieldworkorderharvestid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
