/*
 * Appends the CREATE statement for the additives table to the caller's list; no SQL is executed in
 * this class.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class Additive_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // Both herbicideid and additiveherbicideid must be non-null GUIDs, and the autoadd and
        // additivegroup integers start at 0.
        ChangesToMake.Add("CREATE TABLE additives(additiveid GUID NOT NULL,deleted INTEGER default 0,herbicideid GUID NOT NULL,additiveherbicideid GUID NOT NULL,description Text,autoadd INTEGER default 0,additivegroup INTEGER default 0,CONSTRAINT additives_pkey PRIMARY KEY (additiveid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
