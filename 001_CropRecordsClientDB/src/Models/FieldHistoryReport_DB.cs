/*
 * Adds the SQL that creates fieldhistoryreports to the caller's list. The report content is kept
 * as JSON text with a separate version column, and the report date is an integer defaulting to 0.
 * InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FieldHistoryReport_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fieldhistoryreports(fieldhistoryreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmcontactid GUID NOT NULL,description Text,farmid GUID NOT NULL,reportdate INTEGER DEFAULT 0,reportdataversion Text,reportdatajson Text,CONSTRAINT fieldhistoryreports_pkey PRIMARY KEY (fieldhistoryreportid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
