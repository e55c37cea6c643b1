/*
 * Supplies the schema for variableratemapreportfiles. CreateTable appends its CREATE TABLE
 * statement to the caller's list of changes rather than running it. The file ID is the primary
 * key, the three GUID columns are NOT NULL, and deleted defaults to 0.
 */
namespace CropRecordsClientDB
{
    using System.Collections.Generic;

    public static class VariableRateMapReportFile_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variableratemapreportfiles(variableratemapreportfileid GUID NOT NULL,variableratemapreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,filereferenceid GUID NOT NULL,CONSTRAINT variableratemapreportfiles_pkey PRIMARY KEY (variableratemapreportfileid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
