/*
 * Holds the schema for farmstoragelocations, which pairs a farm ID with a storage location ID and
 * an active flag, and lets a caller request the table's rows again. ReDownloadData saves a
 * TableDataRequest for the "farmstoragelocation" object type against the login database.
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
	public static class FarmStorageLocation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE farmstoragelocations(farmstoragelocationid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,storagelocationid GUID NOT NULL,active INTEGER DEFAULT 0,CONSTRAINT farmstoragelocations_pkey PRIMARY KEY (farmstoragelocationid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
		{
			// Errors starts false, and QueueSeq is passed through unchanged from the caller.
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "farmstoragelocation",
				QueueSeq = queueSeq,
				Errors = false
			};

			request.Save();
		}
	}
}
