/*
 * Appends the CREATE TABLE statement for companyequipment, a link table that joins an equipment id
 * to a company id, to the caller's list of schema changes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class CompanyEquipment_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // isowner and isrenter are separate integer flags that default to 0. No constraint
            // stops a row from setting both or neither.
            ChangesToMake.Add("CREATE TABLE companyequipment" +
                "(" +
                "companyequipmentid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "equipmentid GUID NOT NULL," +
                "companyid GUID NOT NULL," +
                "isowner INTEGER DEFAULT 0," +
                "isrenter INTEGER DEFAULT 0," +
                "CONSTRAINT companyequipment_pkey PRIMARY KEY (companyequipmentid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
