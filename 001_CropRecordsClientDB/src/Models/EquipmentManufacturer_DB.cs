/*
 * Appends the CREATE TABLE statement for equipmentmanufacturers to the caller's list of schema
 * changes. It is a lookup list with a sortorder column and deleted and obsolete flags.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class EquipmentManufacturer_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // manufacturer and category use COLLATE NOCASE, so lookups and sorting by them ignore
            // ASCII letter case.
            ChangesToMake.Add("CREATE TABLE equipmentmanufacturers" +
                "(" +
                "equipmentmanufacturerid GUID NOT NULL," +
                "sortorder INTEGER DEFAULT 0," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "manufacturer Text COLLATE NOCASE," +
                "category Text COLLATE NOCASE," +
                "CONSTRAINT equipmentmanufacturers_pkey PRIMARY KEY (equipmentmanufacturerid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
