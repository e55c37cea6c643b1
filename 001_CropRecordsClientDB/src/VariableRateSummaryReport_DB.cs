/*
 * Adds the statement that creates the variableratesummaryreports table to a caller-supplied list
 * of schema changes. Update1 adds nothing.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using NLog;
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;

namespace CropRecordsClientDB
{
    public static class VariableRateSummaryReport_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            
            // reportdate is an INTEGER defaulting to 0; the report ID is the primary key; farm,
            // contact and report IDs are required; the report data is kept in two Text columns.
            ChangesToMake.Add("CREATE TABLE variableratesummaryreports(variableratesummaryreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,reportdate INTEGER DEFAULT 0,farmcontactid GUID NOT NULL,description Text,farmid GUID NOT NULL,ReportDataVersion Text,ReportDataJSON Text,CONSTRAINT variableratesummaryreports_pkey PRIMARY KEY (variableratesummaryreportid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
