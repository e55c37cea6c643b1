/*
 * Appends the CREATE TABLE statement for equipmentmachinecontrollers to the caller's list of
 * schema changes. Each row links an equipment id to a machine controller type id.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class EquipmentMachineController_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Only description is compared case-insensitively. defaultdirectorypath and
            // machinecontrollerversion use SQLite's default binary collation, so matches on them
            // are case-sensitive.
            ChangesToMake.Add("CREATE TABLE equipmentmachinecontrollers" +
                "(" +
                "equipmentmachinecontrollerid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentid GUID NOT NULL," +
                "machinecontrollertypeid GUID NOT NULL," +
                "obsolete INTEGER DEFAULT 0," +
                "defaultdirectorypath Text," +
                "description Text COLLATE NOCASE," +
                "machinecontrollerversion Text," +
                "CONSTRAINT equipmentmachinecontrollers_pkey PRIMARY KEY (equipmentmachinecontrollerid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
