/*
 * Adds schema statements for the variableratesummaryreportfields table to a list supplied by the
 * caller instead of executing them. Update1 adds nothing.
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
    public static class VariableRateSummaryReportField_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            
            // The row ID is the primary key; the report and field IDs are required GUIDs; deleted
            // defaults to 0, which Load reads as not deleted.
            ChangesToMake.Add("CREATE TABLE variableratesummaryreportfields(variableratesummaryreportfieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,variableratesummaryreportid GUID NOT NULL,fieldid GUID NOT NULL,CONSTRAINT variableratesummaryreportfields_pkey PRIMARY KEY (variableratesummaryreportfieldid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
