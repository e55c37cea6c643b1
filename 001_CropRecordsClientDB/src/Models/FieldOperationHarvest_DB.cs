/*
 * Appends the CREATE statement for fieldoperationharvests, whose rows tie a field operation to a
 * field work-order harvest through two non-null GUIDs.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class FieldOperationHarvest_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // harvestoperationtype is plain Text with no collation, so comparisons on it are
        // case-sensitive.
        ChangesToMake.Add("CREATE TABLE fieldoperationharvests(fieldoperationharvestid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldoperationid GUID NOT NULL,notes Text,harvestoperationtype Text,fieldworkorderharvestid GUID NOT NULL,CONSTRAINT fieldoperationharvests_pkey PRIMARY KEY (fieldoperationharvestid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
