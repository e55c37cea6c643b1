/*
 * Supplies the schema for the tissuetestreporttissuetests table by appending SQL to a caller's
 * change list; the data and update hooks add nothing.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using NLog;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class TissueTestReportTissueTest_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Each row pairs one report id with one tissue test id under its own primary key, and
            // deleted defaults to 0.
            ChangesToMake.Add("CREATE TABLE tissuetestreporttissuetests(tissuetestreporttissuetestid GUID NOT NULL,deleted INTEGER DEFAULT 0,tissuetestreportid GUID NOT NULL,tissuetestid GUID NOT NULL,CONSTRAINT tissuetestreporttissuetests_pkey PRIMARY KEY (tissuetestreporttissuetestid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {

        }
        public static void Update1(List<string> ChangesToMake)
        {

        }
    }
}
