/*
 * Adds the CREATE TABLE statement for fieldhistoryreportpdfs to the caller's list. Each row ties a
 * report, farm, contact and file reference together, and all of them are NOT NULL. It also stores
 * an integer report date. InitializeData and Update1 add nothing.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FieldHistoryReportPDF_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fieldhistoryreportpdfs(fieldhistoryreportpdfid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldhistoryreportid GUID NOT NULL,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid GUID NOT NULL,reportdate INTEGER DEFAULT 0,CONSTRAINT fieldhistoryreportpdfs_pkey PRIMARY KEY (fieldhistoryreportpdfid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
