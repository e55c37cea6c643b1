/*
 * Supplies the schema for variableratemapreportpdfs. CreateTable appends its CREATE TABLE
 * statement to the caller's list of changes rather than running it. The PDF ID is the primary key,
 * the four other GUID columns are NOT NULL, and deleted and reportdate default to 0.
 */
namespace CropRecordsClientDB
{
    using System.Collections.Generic;

    public static class VariableRateMapReportPDF_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variableratemapreportpdfs(variableratemapreportpdfid GUID NOT NULL,deleted INTEGER DEFAULT 0,variableratemapreportid GUID NOT NULL,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid GUID NOT NULL,reportdate INTEGER DEFAULT 0,CONSTRAINT variableratemapreportpdfs_pkey PRIMARY KEY (variableratemapreportpdfid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
