/*
 * Defines the companymapsettings table, which holds one JSON settings text per company, and can
 * queue a fresh download of it.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyMapSetting_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// companyid is the primary key, so there is one row per company. mapsettingsjson
			// defaults to an empty string and compares without regard to ASCII case.
			ChangesToMake.Add("CREATE TABLE companymapsettings(" +
			"companyid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"mapsettingsjson Text DEFAULT '' COLLATE NOCASE,"+
			"CONSTRAINT companymapsettings_pkey PRIMARY KEY (companyid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
		}
		
		/// <summary>
		/// Removes this device's earlier companymapsetting requests before saving a new one with
		/// QueueSeq 0.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "companymapsetting", clientDeviceUser.ClientDeviceID);

			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companymapsetting";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
		}
	}
}
