/*
 * Builds the CREATE TABLE statement for generalfarmreportpdfs and adds it to the caller's list of
 * pending schema changes instead of running it. Every ID column is a GUID declared NOT NULL,
 * deleted and reportdate are INTEGER columns that default to 0, and generalfarmreportpdfid is the
 * primary key. InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB.Database;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class GeneralFarmReportPDF_DB
    {
        #region Creation
        public static void CreateTable(List<string> ChangesToMake)
        {

            string sql;

            sql = "CREATE TABLE generalfarmreportpdfs(";
            sql += "generalfarmreportpdfid GUID NOT NULL,";
            sql += "deleted INTEGER DEFAULT 0,";
            sql += "generalfarmreportid GUID NOT NULL,";
            sql += "farmid GUID NOT NULL,";
            sql += "farmcontactid GUID NOT NULL,";
            sql += "filereferenceid GUID NOT NULL,";
            sql += "reportdate INTEGER DEFAULT 0,";
            sql += "CONSTRAINT generalfarmreportpdfs_pkey PRIMARY KEY (generalfarmreportpdfid));";
            ChangesToMake.Add(sql);

        }
        #endregion

        public static void InitializeData(DBInfo dbinfo) {
        }
        public static void Update1(List<string> ChangesToMake) { }
    }
}
