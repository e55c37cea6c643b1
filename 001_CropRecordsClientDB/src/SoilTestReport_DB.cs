/*
 * Holds the SQL that creates the soiltestreports table and appends it to the caller's list rather
 * than executing it. Besides the farm, contact, description and format columns, the report's data
 * is kept as JSON text with a separate version string, and reportdate is an INTEGER that defaults
 * to 0.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestReport_DB
    {

        public static void CreateTable(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE soiltestreports"
            + "(soiltestreportid	GUID NOT NULL"
            + ",deleted	INTEGER DEFAULT 0"
            + ",reportdate	INTEGER DEFAULT 0"
            + ",farmcontactid	GUID NOT NULL"
            + ",description	Text"
            + ",format	Text"
            + ",farmid	GUID NOT NULL"
            + ",ReportDataVersion Text"
            + ",ReportDataJSON Text"
            + ",CONSTRAINT soiltestreports_pkey PRIMARY KEY (soiltestreportid));");
        }

        public static void Update1(List<String> ChangesToMake)
        {

        }
    }
}
