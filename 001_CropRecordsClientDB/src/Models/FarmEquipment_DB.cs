/*
 * Appends the CREATE TABLE statement for farmequipment, a link table that joins an equipment id to
 * a farm id, to the caller's list of schema changes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class FarmEquipment_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // isowner and isrenter are independent integer flags defaulting to 0. No constraint
            // stops a row from setting both.
            ChangesToMake.Add("CREATE TABLE farmequipment" +
                "(" +
                "farmequipmentid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentid GUID NOT NULL," +
                "farmid GUID NOT NULL," +
                "isowner INTEGER DEFAULT 0," +
                "isrenter INTEGER DEFAULT 0," +
                "CONSTRAINT farmequipment_pkey PRIMARY KEY (farmequipmentid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
