/*
 * Defines the companyfarmsoilsamplingnotes table and can queue a fresh download of its rows for a
 * device.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmSoilSamplingNote_DB
	{
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Besides the season and note, each row carries a defaultsampletype text. Only the
            // note id is unique, so one farm and season can have several rows.
            ChangesToMake.Add("CREATE TABLE companyfarmsoilsamplingnotes(" +
            "companyfarmsoilsamplingnoteid GUID NOT NULL," +
            "companyid GUID NOT NULL," +
            "farmid GUID NOT NULL," +
            "defaultsampletype TEXT," +
            "season TEXT," +
            "note TEXT," +
            "deleted INTEGER DEFAULT 0," +
            "CONSTRAINT companyfarmsoilsamplingnotes_pkey PRIMARY KEY (companyfarmsoilsamplingnoteid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Saves a new TableDataRequest for companyfarmsoilsamplingnote with QueueSeq 0 and Errors
        /// false in the login database. Requests saved earlier are kept.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            groups.ObjectType = "companyfarmsoilsamplingnote";
            groups.QueueSeq = "0";
            groups.Errors = false;
            groups.Save();
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
