/*
 * Provides create and drop statements for the farmcontactroles table, each appended to the
 * caller's list of schema changes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FarmContactRole_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Each role row hangs off one farmcontactid and carries its own cellular and email
            // text.
            ChangesToMake.Add("CREATE TABLE farmcontactroles" +
                "(" +
                "farmcontactroleid GUID NOT NULL," +
                "farmcontactid GUID NOT NULL," +
                "role Text," +
                "cellular Text," +
                "email Text," +
                "deleted INTEGER DEFAULT 0," +
                "CONSTRAINT farmcontactroles_pkey PRIMARY KEY (farmcontactroleid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void DeleteTable(List<string> ChangesToMake)
        {
            // IF EXISTS makes this a no-op on a database that lacks the table, instead of an
            // error.
            ChangesToMake.Add("DROP TABLE IF EXISTS farmcontactroles;");
        }
    }
}
