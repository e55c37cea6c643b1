/*
 * Appends the CREATE TABLE statement for farmsubscribers, which links a client device id to a farm
 * id, to the caller's list of schema changes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FarmSubscriber_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // allowedits and initialized are integer flags that start at 0 when an insert leaves
            // them out.
            ChangesToMake.Add("CREATE TABLE farmsubscribers" +
                "(" +
                "farmsubscriberid GUID NOT NULL," +
                "clientdeviceid GUID NOT NULL," +
                "farmid GUID NOT NULL," +
                "allowedits INTEGER DEFAULT 0," +
                "initialized INTEGER DEFAULT 0," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "CONSTRAINT farmsubscribers_pkey PRIMARY KEY (farmsubscriberid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
