/*
 * Supplies the schema step for the cropdiseases table. CreateTable appends its CREATE TABLE
 * statement to the caller's list of pending changes instead of running it, and InitializeData adds
 * no starting rows.
 */
namespace CropRecordsClientDB
{
    using System.Data.SQLite;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsClientDB;

    public static class CropDisease_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Rows are keyed by the GUID cropdiseaseid. The deleted and obsolete columns are 0/1
            // flags defaulting to 0, and NOCASE makes disease-name comparisons ignore case.
            string item = "CREATE TABLE cropdiseases(cropdiseaseid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropid GUID NOT NULL,diseasename Text COLLATE NOCASE,CONSTRAINT cropdiseases_pkey PRIMARY KEY (cropdiseaseid));";
            ChangesToMake.Add(item);
        }
        public static void InitializeData(DBInfo dbinfo)
        {

        }
    }
}
