/*
 * Builds the companies table schema and its migrations as SQL text appended to a caller-supplied
 * list, and queues a fresh download of company data. CreateTable gives the full current schema,
 * while Update1 to Update8 each add columns that CreateTable already contains. They therefore only
 * suit a table built from an earlier schema; SQLite rejects adding a column that already exists.
 * Within each Update the ALTER comes before the UPDATE that fills the new column, and the list
 * keeps that order.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class Company_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // COLLATE NOCASE columns compare case-insensitively in SQLite, so 'abc' and 'ABC'
            // match in equality and sorting. logofilereferenceid is NOT NULL with no default, so
            // every insert must supply it.
            ChangesToMake.Add(@"CREATE TABLE companies(companyid GUID NOT NULL,deleted INTEGER DEFAULT 0,companyname Text COLLATE NOCASE,description Text,website Text,companytype Text,logofilereferenceid GUID NOT NULL,filesyncdirectoryname TEXT COLLATE NOCASE,filesyncrootdirectoryname TEXT COLLATE NOCASE,vrsoiltestformat Text,soilsamplingnotificationdaysthreshold INTEGER DEFAULT 6,soiltestsampledepth0 INTEGER DEFAULT 0,soiltestsampledepth1 INTEGER DEFAULT 0,soiltestsampleunit TEXT COLLATE NOCASE,polygridsoiltestareapersampledefault REAL DEFAULT 0.0,polygridsoiltestsamplelocationselectionstrategydefault TEXT DEFAULT '',country TEXT DEFAULT '' COLLATE NOCASE,province TEXT DEFAULT '' COLLATE NOCASE,city TEXT DEFAULT '' COLLATE NOCASE,defaultplantstandunit TEXT DEFAULT '' COLLATE NOCASE,acresunit TEXT DEFAULT '',CONSTRAINT companies_pkey PRIMARY KEY (companyid));");
        }

        /// <summary>
        /// Adds no starting rows.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Like CompanyPermissions_DB, removes pending "company" requests for this device before
        /// saving one new request.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            //Delete remaining download packets for this tableName/type
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "company", clientDeviceUser.ClientDeviceID);

            //Create a new download packet for this tableName/type
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo)
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "company",
                QueueSeq = "0",
                Errors = false
            };
            tableDataRequest.Save();
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN filesyncrootdirectoryname Text COLLATE NOCASE");
            // The ALTER gives no default, so existing rows would hold NULL; this sets them all to
            // an empty string.
            ChangesToMake.Add("UPDATE companies SET filesyncrootdirectoryname=''");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN vrsoiltestformat Text");
            ChangesToMake.Add("UPDATE companies SET vrsoiltestformat=''");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            // Added without a DEFAULT, so the UPDATE statements below fill the existing rows with
            // 0, 0 and ''.
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN soiltestsampledepth0 INTEGER");
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN soiltestsampledepth1 INTEGER");
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN soiltestsampleunit TEXT COLLATE NOCASE");
            ChangesToMake.Add("UPDATE companies SET soiltestsampledepth0=0 ");
            ChangesToMake.Add("UPDATE companies SET soiltestsampledepth1=0 ");
            ChangesToMake.Add("UPDATE companies SET soiltestsampleunit='' ");
        }

        public static void Update4(List<string> ChangesToMake)
        {
            // DEFAULT '' fills existing rows when the column is added, so no UPDATE follows.
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN country TEXT DEFAULT '' COLLATE NOCASE");
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN province TEXT DEFAULT '' COLLATE NOCASE");
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN city TEXT DEFAULT '' COLLATE NOCASE");
        }

        public static void Update5(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN defaultplantstandunit TEXT DEFAULT '' COLLATE NOCASE");
        }

        public static void Update6(List<string> ChangesToMake)
        {
            // Same pattern as Update4 and Update5: the DEFAULT alone fills existing rows.
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN acresunit TEXT DEFAULT ''");
        }

        public static void Update7(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN soilsamplingnotificationdaysthreshold INTEGER DEFAULT 6");
            // Sets every row to 6, the same value the column DEFAULT gives.
            ChangesToMake.Add("UPDATE companies SET soilsamplingnotificationdaysthreshold=6");
        }

        public static void Update8(List<string> ChangesToMake)
        {
            // Both columns get defaults; the UPDATEs then set every existing row to 0.0 and ''
            // explicitly.
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN polygridsoiltestareapersampledefault REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE companies ADD COLUMN polygridsoiltestsamplelocationselectionstrategydefault TEXT DEFAULT ''");
            ChangesToMake.Add("UPDATE companies SET polygridsoiltestareapersampledefault=0.0");
            ChangesToMake.Add("UPDATE companies SET polygridsoiltestsamplelocationselectionstrategydefault=''");
        }

    }
}
