/*
 * Holds the storagelocations schema, an upgrade that adds locationgroup, and a request to download
 * the table again with a caller-given queue sequence. Every text column uses COLLATE NOCASE, so
 * comparisons and sorts on names, types, units, identifiers and groups ignore letter case.
 */
using System.Collections.Generic;
using CropRecordsCore;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http;
using System.Text.Json;

namespace CropRecordsClientDB.Models
{
	public static class StorageLocation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE storagelocations(storagelocationid GUID NOT NULL,deleted INTEGER DEFAULT 0,storagelocationtype TEXT COLLATE NOCASE,storagelocationname TEXT COLLATE NOCASE,capacity REAL DEFAULT 0.0,capacityunit TEXT COLLATE NOCASE,gpslocationid GUID NOT NULL,categories TEXT COLLATE NOCASE,description TEXT COLLATE NOCASE,directions TEXT COLLATE NOCASE,ownedbycompanyid GUID NOT NULL,active INTEGER DEFAULT 0,identifier1 TEXT COLLATE NOCASE,identifier2 TEXT COLLATE NOCASE,equipmentid GUID NOT NULL,locationgroup TEXT COLLATE NOCASE,CONSTRAINT storagelocations_pkey PRIMARY KEY (storagelocationid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
			// The added column keeps the same NOCASE collation as in CreateTable, and the UPDATE
			// that follows gives existing rows an empty string in place of NULL.
			ChangesToMake.Add("ALTER TABLE storagelocations ADD COLUMN locationgroup TEXT COLLATE NOCASE");
			ChangesToMake.Add("UPDATE storagelocations SET locationgroup=''");
		}

		public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
		{
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "storagelocation",
				QueueSeq = queueSeq,
				Errors = false
			};
			request.Save();
		}
	}
}
