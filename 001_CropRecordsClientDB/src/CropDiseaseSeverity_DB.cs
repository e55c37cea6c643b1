/*
 * Holds the DDL for the cropdiseaseseverities table: CreateTable appends the CREATE TABLE
 * statement to a caller's list instead of running it, keyed on cropdiseaseseverityid, with
 * deleted, obsolete and sortorder stored as integers that default to 0.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using NLog;


namespace CropRecordsClientDB
{
    public static class CropDiseaseSeverity_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE cropdiseaseseverities(cropdiseaseseverityid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropdiseaseid GUID NOT NULL,severity Text,sortorder INTEGER DEFAULT 0,CONSTRAINT cropdiseaseseverities_pkey PRIMARY KEY (cropdiseaseseverityid));");
        }
        public static void InitializeData(DBInfo dbinfo)
       {
            try
            {
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
        }    }
}
