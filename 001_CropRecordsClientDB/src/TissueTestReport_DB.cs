/*
 * Supplies the schema for the tissuetestreports table by appending SQL to a caller's change list;
 * the data and update hooks add nothing.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using NLog;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class TissueTestReport_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Besides ids and a deleted flag, each report keeps a description plus
            // ReportDataVersion and ReportDataJSON text columns.
            ChangesToMake.Add("CREATE TABLE tissuetestreports(tissuetestreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,reportdate INTEGER DEFAULT 0,farmcontactid GUID NOT NULL,description Text,farmid GUID NOT NULL,ReportDataVersion Text,ReportDataJSON Text,CONSTRAINT tissuetestreports_pkey PRIMARY KEY (tissuetestreportid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
