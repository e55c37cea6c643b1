/*
 * Defines the companyfarmmappingnotes table. It also lets a device request a new download of the
 * table's rows by saving a TableDataRequest.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmMappingNote_DB
	{
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Only the note id is unique, so a company can hold several notes for the same farm
            // and season.
            ChangesToMake.Add("CREATE TABLE companyfarmmappingnotes(" +
            "companyfarmmappingnoteid GUID NOT NULL," +
            "companyid GUID NOT NULL," +
            "farmid GUID NOT NULL," +
            "season TEXT," +
            "note TEXT," +
            "deleted INTEGER DEFAULT 0," +
            "CONSTRAINT companyfarmmappingnotes_pkey PRIMARY KEY (companyfarmmappingnoteid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Saves one request in the login database for companyfarmmappingnote data for this device,
        /// with QueueSeq 0 and Errors false. Earlier requests of that type are not removed first.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            groups.ObjectType = "companyfarmmappingnote";
            groups.QueueSeq = "0";
            groups.Errors = false;
            groups.Save();
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
