/*
 * Creates and migrates the fertilityplanblends table, whose rows link a fertility plan id to a
 * blend id and a fertilizer id with a sort order. Every method appends SQL to the caller's list.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FertilityPlanBlend_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilityplanblends" +
                "(" +
                "fertilityplanblendid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "fertilityplanid GUID NOT NULL," +
                "blendid GUID NOT NULL," +
                "fertilizerid GUID NOT NULL," +
                "sortorder integer DEFAULT 0," +
                "applicationperiod Text," +
                "CONSTRAINT fertilityplanblends_pkey PRIMARY KEY (fertilityplanblendid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
            // CreateTable declares fertilizerid NOT NULL, but SQLite cannot add it that way
            // without a default. The UPDATE therefore gives existing rows a GUID value instead of
            // NULL.
            ChangesToMake.Add("ALTER TABLE fertilityplanblends ADD COLUMN fertilizerid GUID");
            ChangesToMake.Add("UPDATE fertilityplanblends SET fertilizerid='00000000-0000-0000-0000-000000000000'");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            // Existing rows get '' rather than NULL for applicationperiod.
            ChangesToMake.Add("ALTER TABLE fertilityplanblends ADD COLUMN applicationperiod Text");
            ChangesToMake.Add("UPDATE fertilityplanblends SET applicationperiod=''");
        }
    }
}
