/*
 * Appends the CREATE statement for fieldvrdefaults, keyed by fieldid, plus one update that adds
 * the fieldabbrev column.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class FieldVRDefault_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        ChangesToMake.Add("CREATE TABLE fieldvrdefaults(fieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,prescriptionjson TEXT,prescriptionformat TEXT,mapfilereferenceid GUID NOT NULL,fieldabbrev TEXT,CONSTRAINT fieldvrdefaults_pkey PRIMARY KEY (fieldid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    public static void Update1(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER TABLE fieldvrdefaults ADD COLUMN fieldabbrev text");
        // ADD COLUMN without a DEFAULT leaves existing rows NULL, so this UPDATE sets them to '';
        // rows inserted later without fieldabbrev still get NULL.
        ChangesToMake.Add("UPDATE fieldvrdefaults SET fieldabbrev=''");
    }
}
