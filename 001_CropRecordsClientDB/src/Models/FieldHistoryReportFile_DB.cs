/*
 * Adds the SQL for fieldhistoryreportfiles, a table that links a field history report to a file
 * reference, to the caller's list. InitializeData adds no rows, and Update1 adds no statements.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FieldHistoryReportFile_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fieldhistoryreportfiles(fieldhistoryreportfileid GUID NOT NULL,fieldhistoryreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,filereferenceid GUID NOT NULL,CONSTRAINT fieldhistoryreportfiles_pkey PRIMARY KEY (fieldhistoryreportfileid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {            
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
