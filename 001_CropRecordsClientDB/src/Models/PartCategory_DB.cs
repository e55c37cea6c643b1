/*
 * Appends the CREATE TABLE statement for partcategories to the caller's list. It is a lookup list
 * of category names with a sort order and deleted and obsolete flags.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class PartCategory_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // category is compared ignoring ASCII letter case, through COLLATE NOCASE.
            ChangesToMake.Add("CREATE TABLE partcategories" +
                "(" +
                "partcategoryid GUID NOT NULL," +
                "sortorder INTEGER DEFAULT 0," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "category Text COLLATE NOCASE," +
                "CONSTRAINT partcategories_pkey PRIMARY KEY (partcategoryid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
