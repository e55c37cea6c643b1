/*
 * Provides the SQL that creates the weedseverities table. CreateTable only appends the statement
 * to the caller's list and leaves running it to the caller.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
namespace CropRecordsClientDB
{
    public static class WeedSeverity_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            // The GUID column is the primary key, and severity compares case-insensitively through
            // COLLATE NOCASE.
            ChangesToMake.Add("CREATE TABLE weedseverities(weedseverityid GUID NOT NULL,sortorder integer DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,severity Text COLLATE NOCASE,CONSTRAINT weedseverities_pkey PRIMARY KEY (weedseverityid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }


    }
}
