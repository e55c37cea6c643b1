/*
 * Appends the CREATE TABLE statement for equipmentvariablerateprescriptions to the caller's list.
 * Each row pairs an equipment machine controller id with a variable rate prescription id.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class EquipmentVariableRatePrescription_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Both link ids are NOT NULL, but nothing makes a pair unique. The same pairing can be
            // stored twice under different primary keys.
            ChangesToMake.Add("CREATE TABLE equipmentvariablerateprescriptions" +
                "(" +
                "equipmentvariablerateprescriptionid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentmachinecontrollerid GUID NOT NULL," +
                "variablerateprescriptionid GUID NOT NULL," +
                "CONSTRAINT equipmentvariablerateprescriptions_pkey PRIMARY KEY (equipmentvariablerateprescriptionid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
