/*
 * Supplies the SQL that creates the equipmentfuel table, one row per fuel entry for an equipment
 * id. The statement is appended to the caller's change list rather than run here.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class EquipmentFuel_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // fueltimestamp is an INTEGER defaulting to 0, while the quantity, price, hours, tax
            // and cost columns are REAL values defaulting to 0.0. The text columns use COLLATE
            // NOCASE, so equality and sorting on them ignore ASCII letter case; for example,
            // vendor 'Co-op' matches 'CO-OP'. farmcontactid is NOT NULL and must be supplied on
            // every insert.
            ChangesToMake.Add("CREATE TABLE equipmentfuel" +
                "(" +
                "equipmentfuelid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentid GUID NOT NULL," +
                "fueltimestamp INTEGER DEFAULT 0," +
                "quantity REAL DEFAULT 0.0," +
                "quantityunit TEXT COLLATE NOCASE," +
                "price REAL DEFAULT 0.0," +
                "priceunit TEXT COLLATE NOCASE," +
                "machinehours REAL DEFAULT 0.0," +
                "vendor TEXT COLLATE NOCASE," +
                "filledby TEXT COLLATE NOCASE," +
                "farmcontactid GUID NOT NULL," +
                "fueltype TEXT COLLATE NOCASE," +
                "notes TEXT COLLATE NOCASE," +
                "description TEXT COLLATE NOCASE," +
                "transactionnumber TEXT COLLATE NOCASE," +
                "totalcost REAL DEFAULT 0.0," +
                "tax1 REAL DEFAULT 0.0," +
                "tax2 REAL DEFAULT 0.0," +
                "CONSTRAINT equipmentfuel_pkey PRIMARY KEY (equipmentfuelid)" +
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
