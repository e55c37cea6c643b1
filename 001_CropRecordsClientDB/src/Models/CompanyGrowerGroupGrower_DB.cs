/*
 * Defines the companygrowergroupgrowers table, which links growers to grower groups, and can queue
 * a fresh download of it for a device.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyGrowerGroupGrower_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Only the link id is unique, so the same grower can be linked to one group more than
			// once.
			ChangesToMake.Add("CREATE TABLE companygrowergroupgrowers(" +
			"companygrowergroupgrowerid GUID NOT NULL," +
			"companygrowergroupid GUID NOT NULL," +
			"growerid  GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companygrowergroupgrowers_pkey PRIMARY KEY (companygrowergroupgrowerid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
        }

		/// <summary>
		/// Saves a request for companygrowergroupgrower data, with QueueSeq 0 and Errors false, in
		/// the device's login database.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companygrowergroupgrower";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
    }
}
