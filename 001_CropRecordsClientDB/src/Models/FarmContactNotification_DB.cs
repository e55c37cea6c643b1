/*
 * Appends the CREATE TABLE statement for farmcontactnotifications to the caller's list of schema
 * changes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FarmContactNotification_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Each notification belongs to one farmcontactid, and farmcontactid,
            // editedbyfarmcontactid and rowid are all NOT NULL. Because a column named rowid is
            // declared here, SQLite resolves "rowid" in queries on this table to that GUID column,
            // not to its built-in row number.
            ChangesToMake.Add("CREATE TABLE farmcontactnotifications" +
                "(" +
                "farmcontactnotificationid GUID NOT NULL," +
                "farmcontactid GUID NOT NULL," +
                "viewed INTEGER DEFAULT 0," +
                "description Text," +
                "notificationtype Text," +
                "rowid GUID NOT NULL," +
                "notificationpriority Text," +
                "notificationdate INTEGER DEFAULT 0," +
                "editedbyfarmcontactid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "CONSTRAINT farmcontactnotifications_pkey PRIMARY KEY (farmcontactnotificationid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
