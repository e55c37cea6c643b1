/*
 * Appends the CREATE TABLE statement for equipmentmaintenance, one row per maintenance record on
 * an equipment id, to the caller's list. Nothing is executed here.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class EquipmentMaintenance_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // datefrom and dateto are INTEGER columns defaulting to 0, not SQLite date text. cost,
            // cost2, cost3, tax1, tax2, partscost and labourcost are separate REAL values, and no
            // constraint ties them together. farmcontactid and equipmentworkorderid are NOT NULL,
            // so every insert must supply both.
            ChangesToMake.Add("CREATE TABLE equipmentmaintenance" +
                "(" +
                "equipmentmaintenanceid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentid GUID NOT NULL," +
                "maintenancetype TEXT COLLATE NOCASE," +
                "datefrom INTEGER DEFAULT 0," +
                "dateto INTEGER DEFAULT 0," +
                "description TEXT COLLATE NOCASE," +
                "notes TEXT COLLATE NOCASE," +
                "cost REAL DEFAULT 0.0," +
                "performedby TEXT COLLATE NOCASE," +
                "farmcontactid GUID NOT NULL," +
                "cost2 REAL DEFAULT 0.0," +
                "cost3 REAL DEFAULT 0.0," +
                "vendor TEXT COLLATE NOCASE," +
                "equipmentworkorderid GUID NOT NULL," +
                "tax1 REAL DEFAULT 0.0," +
                "tax2 REAL DEFAULT 0.0," +
                "partscost REAL DEFAULT 0.0," +
                "labourcost REAL DEFAULT 0.0," +
                "CONSTRAINT equipmentmaintenance_pkey PRIMARY KEY (equipmentmaintenanceid)" +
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
