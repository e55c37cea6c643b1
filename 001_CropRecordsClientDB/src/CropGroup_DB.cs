/*
 * Supplies the schema step for the cropgroups table. CreateTable appends its CREATE TABLE
 * statement to the caller's pending change list rather than executing it, and InitializeData adds
 * no rows.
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

    public static class CropGroup_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // cropgroupid is the GUID primary key; NOCASE makes group-name comparisons ignore
            // case.
            string item = "CREATE TABLE cropgroups(cropgroupid GUID NOT NULL,deleted INTEGER DEFAULT 0,cropgroupname Text COLLATE NOCASE,CONSTRAINT cropgroups_pkey PRIMARY KEY (cropgroupid));";
            ChangesToMake.Add(item);
        }
        public static void InitializeData(DBInfo dbinfo)
        {
            
        }
    }
}
