/*
 * Defines the file-sync settings table and the run of migrations that built it up column by
 * column. CreateTable holds the final schema. Each UpdateN adds the columns of one step to an
 * older table and then sets explicit values on existing rows. All methods only queue SQL into
 * ChangesToMake. Each ADD COLUMN fails if the column already exists, so a step must not be applied
 * to a table that already has its columns.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncSetting_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // autosyncinterval defaults to 60 and every other integer column defaults to 0. The
            // parallel upload and download counts start at 0 here, unlike in Update5.
            ChangesToMake.Add(
                "CREATE TABLE filesyncsettings(filesyncsettingid GUID NOT NULL,enabled INTEGER default 0" +
                ",minimizecaching INTEGER default 0,maxstorage INTEGER default 0" +
                ",autosync INTEGER default 0,autosyncinterval INTEGER default 60,useoldfiles INTEGER default 0,activated INTEGER default 0" +
                ",numberofparalleluploads INTEGER default 0,numberofparalleldownloads INTEGER default 0" +
                ",topictypesjson Text" +
                ",topicselection Text" +
                ",CONSTRAINT filesyncsetting_pkey PRIMARY KEY (filesyncsettingid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// The UPDATE after each ADD COLUMN sets the value on rows that already exist, so the code
        /// does not depend on how the column default is applied to them.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN maxstorage INTEGER default 0");
            ChangesToMake.Add("UPDATE filesyncsettings SET maxstorage=0");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN autosync INTEGER default 0");
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN autosyncinterval INTEGER default 60");
            ChangesToMake.Add("UPDATE filesyncsettings SET autosync=0, autosyncinterval=60");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN useoldfiles INTEGER default 0");
            ChangesToMake.Add("UPDATE filesyncsettings SET useoldfiles=0");
        }

        public static void Update4(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN activated INTEGER default 0");
            ChangesToMake.Add("UPDATE filesyncsettings SET activated=0");
        }

        /// <summary>
        /// Existing installs get 10 parallel uploads and 20 parallel downloads, while the column
        /// default is 0. An upgraded database and a new one therefore start with different values.
        /// </summary>
        public static void Update5(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN numberofparalleluploads INTEGER default 0");
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN numberofparalleldownloads INTEGER default 0");
            ChangesToMake.Add("UPDATE filesyncsettings SET numberofparalleluploads=10, numberofparalleldownloads=20");
        }

        public static void Update6(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN topictypesjson Text");
            ChangesToMake.Add("UPDATE filesyncsettings SET topictypesjson=''");
        }

        /// <summary>
        /// Existing rows get topicselection 'All'. Rows from CreateTable get no default for this
        /// column.
        /// </summary>
        public static void Update7(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsettings ADD COLUMN topicselection Text");
            ChangesToMake.Add("UPDATE filesyncsettings SET topicselection='All'");
        }

    }

}
