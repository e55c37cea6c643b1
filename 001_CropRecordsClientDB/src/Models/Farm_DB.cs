/*
 * Defines the farms table, the steps that bring an older copy of it up to date, and a call that
 * queues a server refetch of farm rows. CreateTable writes the full current column list, and
 * Update3 through Update9 each add columns that CreateTable already includes. A given table must
 * take one path or the other, because replaying an update on a freshly created table fails on a
 * duplicate column. All the schema methods only append SQL text to the caller's list.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Linq;
using CropRecordsCore;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class Farm_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // ownedbycompanyid and primaryserviceproviderid are NOT NULL, so every insert into a
            // freshly created table must supply both. The TEXT COLLATE NOCASE columns compare and
            // sort ignoring ASCII letter case.
            ChangesToMake.Add("CREATE TABLE farms" +
                "(" +
                "farmid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "farmname TEXT COLLATE NOCASE," +
                "location TEXT COLLATE NOCASE," +
                "acres REAL DEFAULT 0.0," +
                "ownedbycompanyid GUID NOT NULL," +
                "timezone TEXT COLLATE NOCASE," +
                "newfarm INTEGER DEFAULT 0," +
                "filesyncdirectoryname TEXT COLLATE NOCASE," +
                "testfarm  INTEGER DEFAULT 0," +
                "country TEXT COLLATE NOCASE," +
                "province TEXT COLLATE NOCASE," +
                "city TEXT COLLATE NOCASE," +
                "listindirectory INTEGER DEFAULT 0," +
                "utmzone TEXT COLLATE NOCASE," +
                "yardlandlocation TEXT COLLATE NOCASE," +
                "rmname TEXT COLLATE NOCASE," +
                "rmnumber TEXT COLLATE NOCASE," +
                "generalnotes TEXT COLLATE NOCASE," +
                "primaryserviceproviderid GUID NOT NULL," +
                "soiltestprefix TEXT COLLATE NOCASE," +
                "soiltestsampledepth0 INTEGER DEFAULT 0," +
                "soiltestsampledepth1 INTEGER DEFAULT 0," +
                "soiltestsampleunit TEXT COLLATE NOCASE," +
                "polygridsoiltestareapersampledefault REAL DEFAULT 0.0," +
                "polygridsoiltestsamplelocationselectionstrategydefault TEXT DEFAULT ''," +
                "acresunit TEXT DEFAULT ''," +
                "shortfarmname TEXT DEFAULT ''," +
                "CONSTRAINT farms_pkey PRIMARY KEY (farmid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update3(List<string> ChangesToMake)
        {
            // SQLite's ADD COLUMN leaves existing rows NULL when no default is given. So all four
            // columns are added first and then filled with empty strings in one UPDATE. Running
            // the UPDATE first would fail, because it names columns that do not yet exist.
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN yardlandlocation text");
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN rmname text");
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN rmnumber text");
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN generalnotes text");

            ChangesToMake.Add("UPDATE farms SET yardlandlocation='',rmname='',rmnumber='',generalnotes='' ");
        }

        public static void Update4(List<string> ChangesToMake)
        {
            // SQLite's ADD COLUMN refuses NOT NULL without a non-null default, and this column is
            // added with neither. The UPDATE below then gives every existing row a GUID value
            // instead of NULL.
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN primaryserviceproviderid GUID");

            ChangesToMake.Add("UPDATE farms SET primaryserviceproviderid='00000000-0000-0000-0000-000000000000' ");
        }

        public static void Update5(List<string> ChangesToMake)
        {
            // Same pattern: the column is added, then the NULLs in existing rows become an empty
            // string.
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN soiltestprefix TEXT");

            ChangesToMake.Add("UPDATE farms SET soiltestprefix='' ");
        }

        public static void Update6(List<string> ChangesToMake)
        {
            // All three columns are added before the three UPDATEs run. Afterwards existing farms
            // read 0, 0 and an empty unit.
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN soiltestsampledepth0 INTEGER");
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN soiltestsampledepth1 INTEGER");
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN soiltestsampleunit TEXT COLLATE NOCASE");

            ChangesToMake.Add("UPDATE farms SET soiltestsampledepth0=0 ");
            ChangesToMake.Add("UPDATE farms SET soiltestsampledepth1=0 ");
            ChangesToMake.Add("UPDATE farms SET soiltestsampleunit='' ");
        }

        public static void Update7(List<string> ChangesToMake)
        {
            // DEFAULT '' fills existing rows at once, so this step has no UPDATE.
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN acresunit TEXT DEFAULT ''");
        }

        public static void Update8(List<string> ChangesToMake)
        {
            // Both columns carry defaults. Existing rows already read 0.0 and '' after the ALTERs,
            // and the UPDATEs below write those same values.
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN polygridsoiltestareapersampledefault REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN polygridsoiltestsamplelocationselectionstrategydefault TEXT DEFAULT ''");

            ChangesToMake.Add("UPDATE farms SET polygridsoiltestareapersampledefault=0.0");
            ChangesToMake.Add("UPDATE farms SET polygridsoiltestsamplelocationselectionstrategydefault=''");
        }

        public static void Update9(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE farms ADD COLUMN shortfarmname TEXT DEFAULT ''");

            ChangesToMake.Add("UPDATE farms SET shortfarmname=''");
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            // Create a new Entry to get Data from the Server
            TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            request.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            // Unlike the machine-controller and farm-fertilizer refetches, earlier "farm" requests
            // are not deleted first. Each call saves one more request at sequence "0".
            request.ObjectType = "farm";
            request.QueueSeq = "0";
            request.Errors = false;
            request.Save();
        }



    }
}
