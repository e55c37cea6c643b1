/*
 * Builds the CREATE TABLE statement for generalfarmreports and adds it to the caller's pending
 * change list. Besides the GUID keys and the INTEGER deleted and reportdate columns, the table
 * stores the crop year, a description, and the report data as a version string plus JSON text.
 * InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB.Database;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class GeneralFarmReport_DB
    {
        #region Creation
        public static void CreateTable(List<string> ChangesToMake)
        {

            string sql;

            sql = "CREATE TABLE generalfarmreports(";
            sql += "generalfarmreportid GUID NOT NULL,";
            sql += "deleted INTEGER DEFAULT 0,";
            sql += "farmcontactid GUID NOT NULL,";
            sql += "cropyear integer DEFAULT 0,";
            sql += "description Text,";
            sql += "farmid GUID NOT NULL,";
            sql += "reportdate INTEGER DEFAULT 0,";
            sql += "reportdataversion Text,";
            sql += "reportdatajson Text,";
            sql += "CONSTRAINT generalfarmreports_pkey PRIMARY KEY (generalfarmreportid));";
            ChangesToMake.Add(sql);

        }
        #endregion
        public static void InitializeData(DBInfo dbinfo) { }
        public static void Update1(List<string> ChangesToMake) { }
    }
}
