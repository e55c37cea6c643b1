/*
 * Appends the CREATE TABLE statement for the equipment table, one descriptive row per machine, to
 * the caller's list of schema changes. Nothing is executed here.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class Equipment_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Apart from equipmentid, deleted, mfgyear and active, every column is free TEXT with
            // COLLATE NOCASE. That includes the measurements weight, length, width, height,
            // wheelbase and axles. These columns hold whatever text is entered and sort as text,
            // so '10' sorts before '9'. NOCASE folds only ASCII letters. equipmenttype and
            // manufacturer are stored here as text, not as ids into the equipmenttypes or
            // equipmentmanufacturers tables.
            ChangesToMake.Add("CREATE TABLE equipment" +
                "(" +
                "equipmentid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentname TEXT COLLATE NOCASE," +
                "description TEXT COLLATE NOCASE," +
                "equipmenttype TEXT COLLATE NOCASE," +
                "mfgyear INTEGER DEFAULT 0," +
                "manufacturer TEXT COLLATE NOCASE," +
                "model TEXT COLLATE NOCASE," +
                "serialnumber TEXT COLLATE NOCASE," +
                "engine TEXT COLLATE NOCASE," +
                "transmission TEXT COLLATE NOCASE," +
                "tires TEXT COLLATE NOCASE," +
                "engineoil TEXT COLLATE NOCASE," +
                "transmissionfluid TEXT COLLATE NOCASE," +
                "notes TEXT COLLATE NOCASE," +
                "platenumber TEXT COLLATE NOCASE," +
                "condition TEXT COLLATE NOCASE," +
                "enginesize TEXT COLLATE NOCASE," +
                "ownership TEXT COLLATE NOCASE," +
                "fuel TEXT COLLATE NOCASE," +
                "coolant TEXT COLLATE NOCASE," +
                "active INTEGER DEFAULT 0," +
                "meter1 TEXT COLLATE NOCASE," +
                "meter2 TEXT COLLATE NOCASE," +
                "vin TEXT COLLATE NOCASE," +
                "category TEXT COLLATE NOCASE," +
                "oilfilter TEXT COLLATE NOCASE," +
                "airfilter TEXT COLLATE NOCASE," +
                "fuelfilter TEXT COLLATE NOCASE," +
                "weight TEXT COLLATE NOCASE," +
                "length TEXT COLLATE NOCASE," +
                "width TEXT COLLATE NOCASE," +
                "height TEXT COLLATE NOCASE," +
                "wheelbase TEXT COLLATE NOCASE," +
                "axles TEXT COLLATE NOCASE," +
                "CONSTRAINT equipment_pkey PRIMARY KEY (equipmentid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
