/*
 * Holds the SQL that creates and migrates the blends table, plus a call that queues a server
 * refetch of blend rows. CreateTable, Update1 and Update2 append statements to the caller's list
 * without running them. ReDownloadData saves one TableDataRequest for the "blend" type at whatever
 * sequence the caller gives.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class Blend_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // A blend names up to six fertilizers by id, each with a whole-number percent. Every
            // fertilizerid column is NOT NULL, so an unused slot still has to hold some GUID
            // value.
            ChangesToMake.Add("CREATE TABLE blends" +
                "(" +
                "blendid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "farmid GUID NOT NULL," +
                "description Text," +
                "fertilizerid1 GUID NOT NULL," +
                "fertilizerid2 GUID NOT NULL," +
                "fertilizerid3 GUID NOT NULL," +
                "fertilizerid4 GUID NOT NULL," +
                "fertilizerid5 GUID NOT NULL," +
                "fertilizerid6 GUID NOT NULL," +
                "fertilizerpct1 integer DEFAULT 0," +
                "fertilizerpct2 integer DEFAULT 0," +
                "fertilizerpct3 integer DEFAULT 0," +
                "fertilizerpct4 integer DEFAULT 0," +
                "fertilizerpct5 integer DEFAULT 0," +
                "fertilizerpct6 integer DEFAULT 0," +
                "fertilizerpctscale integer DEFAULT 0," +
                "coldescline1 Text," +
                "coldescline2 Text," +
                "defaultunits Text," +
                "applicationperiod Text," +
                "obsolete INTEGER DEFAULT 0," +
                "vrshortname Text," +
                "liquid INTEGER DEFAULT 0," +
                "CONSTRAINT blends_pkey PRIMARY KEY (blendid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE blends ADD COLUMN vrshortname Text");
            // Both columns are added without a default, so existing rows would hold NULL. The
            // UPDATE below sets liquid to 0 and vrshortname to an empty string. It has to come
            // after both ALTERs, because it names both columns.
            ChangesToMake.Add("ALTER TABLE blends ADD COLUMN liquid integer");

            ChangesToMake.Add("UPDATE blends SET liquid=0,vrshortname=''");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            // DEFAULT 0 gives existing rows fertilizerpctscale 0 at once, so unlike Update1 this
            // step needs no UPDATE.
            ChangesToMake.Add("ALTER TABLE blends ADD COLUMN fertilizerpctscale integer DEFAULT 0");

        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            // Create a new Entry to get Data from the Server
            TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            request.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            request.ObjectType = "blend";
            // Unlike the farm-fertilizer and machine-controller refetches, the caller picks the
            // sequence and no earlier "blend" requests are deleted first. Each call therefore
            // saves one more request.
            request.QueueSeq = queueSeq;
            request.Errors = false;
            request.Save();
        }
    }
}
