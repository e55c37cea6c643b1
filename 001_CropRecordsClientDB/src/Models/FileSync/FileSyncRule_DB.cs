/*
 * Defines the file-sync rule table and seeds three locked exclusion rules with fixed GUIDs. One
 * rule excludes directories named "_DB" and two exclude the ".crlock" and ".crtemp" extensions.
 * InitializeData inserts all three without checking for them. FixStandardRules loads each rule by
 * its GUID and recreates only the missing ones, so it can run any number of times. It does not
 * correct a rule that exists but has a different type or details.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncRule_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(
                "CREATE TABLE filesyncrules(filesyncruleid GUID NOT NULL,filesyncruletype Text,filesyncruledetails Text,locked bigint default 0" +
                ",CONSTRAINT filesyncrules_pkey PRIMARY KEY (filesyncruleid)" +
                ");");
            // Queued after the CREATE TABLE, because the index needs the table to exist when the
            // list is executed in order.
            ChangesToMake.Add(
                "CREATE INDEX filesyncrules_filesyncruleid_key ON filesyncrules(filesyncruleid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
            // Every rule here is built against dbinfo directly, not through a repository.
            var fileSyncRuleDBDir = new FileSyncRule_Desktop(dbinfo);
            fileSyncRuleDBDir.FileSyncRuleID = new Guid("3E8038E9-DA3E-45B0-80B3-8245FEABE846");
            fileSyncRuleDBDir.FileSyncRuleType = "DirectoryNameExclusion";
            fileSyncRuleDBDir.FileSyncRuleDetails = "_DB";
            fileSyncRuleDBDir.Locked = true;
            // Wait() blocks until the save finishes, and a failure comes out wrapped in an
            // AggregateException.
            fileSyncRuleDBDir.Save().Wait();

            var fileSyncRuleCRLOCK = new FileSyncRule_Desktop(dbinfo);
            fileSyncRuleCRLOCK.FileSyncRuleID = new Guid("9108DC31-9561-4C03-9C44-3DEA5113CBAF");
            fileSyncRuleCRLOCK.FileSyncRuleType = "FileExtensionExclusion";
            fileSyncRuleCRLOCK.FileSyncRuleDetails = ".crlock";
            fileSyncRuleCRLOCK.Locked = true;
            fileSyncRuleCRLOCK.Save().Wait();

            var fileSyncRuleCRTEMP = new FileSyncRule_Desktop(dbinfo);
            fileSyncRuleCRTEMP.FileSyncRuleID = new Guid("A148D68F-2678-4CF8-9330-19C98500A8E0");
            fileSyncRuleCRTEMP.FileSyncRuleType = "FileExtensionExclusion";
            fileSyncRuleCRTEMP.FileSyncRuleDetails = ".crtemp";
            fileSyncRuleCRTEMP.Locked = true;
            fileSyncRuleCRTEMP.Save().Wait();
        }

        public static void FixStandardRules(DBInfo dbinfo)
        {
            var id_CRDBDIR = new Guid("3E8038E9-DA3E-45B0-80B3-8245FEABE846");
            var curRule_CRDBDIR = new FileSyncRule_Desktop(dbinfo);
            // A false result from Load is treated as "no row with this ID". The same object is
            // then filled in and saved under the GUID that InitializeData uses.
            if (!curRule_CRDBDIR.Load(id_CRDBDIR).GetAwaiter().GetResult())
            {
                curRule_CRDBDIR.FileSyncRuleID = id_CRDBDIR;
                curRule_CRDBDIR.FileSyncRuleType = "DirectoryNameExclusion";
                curRule_CRDBDIR.FileSyncRuleDetails = "_DB";
                curRule_CRDBDIR.Locked = true;
                curRule_CRDBDIR.Save().Wait();
            }

            var id_CRLOCK = new Guid("9108DC31-9561-4C03-9C44-3DEA5113CBAF");
            var curRule_CRLOCK = new FileSyncRule_Desktop(dbinfo);
            if (!curRule_CRLOCK.Load(id_CRLOCK).GetAwaiter().GetResult())
            {
                curRule_CRLOCK.FileSyncRuleID = id_CRLOCK;
                curRule_CRLOCK.FileSyncRuleType = "FileExtensionExclusion";
                curRule_CRLOCK.FileSyncRuleDetails = ".crlock";
                curRule_CRLOCK.Locked = true;
                curRule_CRLOCK.Save().Wait();
            }

            var id_CRTEMP = new Guid("A148D68F-2678-4CF8-9330-19C98500A8E0");
            var curRule_CRTEMP = new FileSyncRule_Desktop(dbinfo);
            if (!curRule_CRTEMP.Load(id_CRTEMP).GetAwaiter().GetResult())
            {
                curRule_CRTEMP.FileSyncRuleID = id_CRTEMP;
                curRule_CRTEMP.FileSyncRuleType = "FileExtensionExclusion";
                curRule_CRTEMP.FileSyncRuleDetails = ".crtemp";
                curRule_CRTEMP.Locked = true;
                curRule_CRTEMP.Save().Wait();
            }

        }

    }

}
