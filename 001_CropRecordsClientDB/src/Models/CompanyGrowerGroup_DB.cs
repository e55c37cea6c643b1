/*
 * Defines the companygrowergroups table of named grower groups per company and can queue a fresh
 * download of it for a device.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyGrowerGroup_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// filesyncdirectoryname is free text stored beside the group name. Neither column is
			// required or unique.
			ChangesToMake.Add("CREATE TABLE companygrowergroups(" +
			"companygrowergroupid GUID NOT NULL," +
			"companyid GUID NOT NULL," +
			"growergroupname TEXT," +
			"filesyncdirectoryname TEXT," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companygrowergroups_pkey PRIMARY KEY (companygrowergroupid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
        }

		/// <summary>
		/// Saves one new request for companygrowergroup data in the login database for this device.
		/// Older requests remain.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companygrowergroup";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
        }

		public static void Update1(List<string> ChangesToMake)
		{
		}
    }
}
