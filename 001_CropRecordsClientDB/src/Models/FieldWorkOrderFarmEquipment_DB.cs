/*
 * Appends the CREATE TABLE statement for fieldworkorderfarmequipment to the caller's list. Each
 * row links a field work order id to a farm equipment id and has free-text notes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class FieldWorkOrderFarmEquipment_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The link points at farmequipmentid, a row of the farmequipment table, not directly
            // at an equipmentid.
            ChangesToMake.Add("CREATE TABLE fieldworkorderfarmequipment" +
                "(" +
                "fieldworkorderfarmequipmentid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "fieldworkorderid GUID NOT NULL," +
                "farmequipmentid GUID NOT NULL," +
                "notes Text," +
                "CONSTRAINT fieldworkorderfarmequipment_pkey PRIMARY KEY (fieldworkorderfarmequipmentid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
