/*
 * Supplies the schema for the tissuetestreportpdfs table by appending SQL to a caller's change
 * list rather than running it; the data and update hooks add nothing.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using NLog;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class TissueTestReportPDF_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // reportdate is an INTEGER so it can hold DateTime ticks, and deleted defaults to 0
            // for live rows.
            ChangesToMake.Add("CREATE TABLE tissuetestreportpdfs(tissuetestreportpdfid GUID NOT NULL,deleted INTEGER DEFAULT 0,tissuetestreportid GUID NOT NULL,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid GUID NOT NULL,reportdate INTEGER DEFAULT 0,CONSTRAINT tissuetestreportpdfs_pkey PRIMARY KEY (tissuetestreportpdfid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {

        }
        public static void Update1(List<string> ChangesToMake)
        {

        }
    }
}
