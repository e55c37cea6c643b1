/*
 * Holds the SQL that creates the soiltestreportpdfs table. CreateTable appends the statement to
 * the caller's list rather than running it, so the caller decides when it is applied. Every ID
 * column is GUID NOT NULL, deleted defaults to 0, and reportdate is an INTEGER of DateTime ticks
 * that defaults to 0.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestReportPDF_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE soiltestreportpdfs"
            + "(soiltestreportpdfid	GUID NOT NULL"
            + ",deleted	INTEGER DEFAULT 0"
            + ",soiltestreportid	GUID NOT NULL"
            + ",farmid	GUID NOT NULL"
            + ",farmcontactid	GUID NOT NULL"
            + ",filereferenceid	GUID NOT NULL"
            + ",reportdate	INTEGER DEFAULT 0"
            + ",CONSTRAINT soiltestreportpdfs_pkey PRIMARY KEY (soiltestreportpdfid));");
        }

        public static void Update1(List<String> ChangesToMake)
        {

        }


    }
}
