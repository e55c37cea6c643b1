/*
 * Defines the companyfarmsettings table, can drop it, and can queue a fresh download of its rows.
 * The table SQL goes into the caller's list rather than being run here.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmSetting_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Links a company, a farm and a sales region, all required. farmnumber defaults to 0.
			ChangesToMake.Add("CREATE TABLE companyfarmsettings(" +
			"companyfarmsettingid GUID NOT NULL," +			
			"deleted INTEGER DEFAULT 0," +
			"companyid GUID NOT NULL," +
			"farmid GUID NOT NULL," +
			"companysalesregionid GUID NOT NULL," +
			"farmnumber INTEGER DEFAULT 0," +
			"CONSTRAINT companyfarmsettings_pkey PRIMARY KEY (companyfarmsettingid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}
        
        /// <summary>
        /// A plain DROP TABLE without IF EXISTS, so the queued statement fails if the table no
        /// longer exists, and it removes all rows along with the table.
        /// </summary>
        public static void DeleteTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("DROP TABLE companyfarmsettings");
        }

		/// <summary>
		/// Saves a request for companyfarmsetting data for this device in the login database.
		/// Earlier requests stay.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companyfarmsetting";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
        }
    }
}
