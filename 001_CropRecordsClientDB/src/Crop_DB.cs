/*
 * Collects SQL statements for the crops table into the caller's list instead of running them.
 * CreateTable gives the full current schema, and Update1 to Update5 give the steps that bring an
 * older table up to date by adding later columns and the index. Nothing here runs SQL, so the
 * caller decides when the list runs and in what order.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class Crop_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The crop name and plant stand unit columns compare without regard to letter case
            // through NOCASE, so lookups and ordering on them ignore case.
            ChangesToMake.Add("CREATE TABLE crops(" +
            "cropid GUID NOT NULL," +
            "deleted INTEGER DEFAULT 0," +
            "obsolete INTEGER DEFAULT 0," +
            "crop TEXT COLLATE NOCASE," +
            "plantgroup TEXT," +
            "cropgroup TEXT," +
            "country TEXT," +
            "plantstands TEXT," +
            "plantstandunit TEXT DEFAULT '' COLLATE NOCASE," +
            "vrshortname TEXT," +
            "vrfertlimitgroup TEXT," +
            "vrprescfileshortname TEXT," +
            "CONSTRAINT crops_pkey PRIMARY KEY (cropid));");

            ChangesToMake.Add("CREATE INDEX crops_primary_key ON crops(cropid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Existing rows get an empty string in the new column rather than NULL.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE crops ADD COLUMN plantstands TEXT");
            ChangesToMake.Add("UPDATE crops SET plantstands=''");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE INDEX crops_primary_key ON crops(cropid);");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE crops ADD COLUMN vrshortname TEXT");
            ChangesToMake.Add("UPDATE crops SET vrshortname=''");
        }

        public static void Update4(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE crops ADD COLUMN vrfertlimitgroup TEXT");
            ChangesToMake.Add("ALTER TABLE crops ADD COLUMN vrprescfileshortname TEXT");
            ChangesToMake.Add("UPDATE crops SET vrfertlimitgroup='', vrprescfileshortname=''");
        }

        public static void Update5(List<string> ChangesToMake)
        {
            // The DEFAULT clause fills existing rows with an empty string, so this step needs no
            // separate UPDATE, unlike the earlier steps.
            ChangesToMake.Add("ALTER TABLE crops ADD COLUMN plantstandunit TEXT DEFAULT '' COLLATE NOCASE");
        }
    }
}
