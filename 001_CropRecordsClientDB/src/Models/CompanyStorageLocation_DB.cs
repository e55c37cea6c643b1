/*
 * Holds the schema for companystoragelocations, which pairs a company ID with a storage location
 * ID and an active flag, and lets a caller ask for the table's rows again. ReDownloadData builds a
 * TableDataRequest against the user's login database for the "companystoragelocation" object type
 * and saves it.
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
	public static class CompanyStorageLocation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE companystoragelocations(companystoragelocationid GUID NOT NULL,deleted INTEGER DEFAULT 0,companyid GUID NOT NULL,storagelocationid GUID NOT NULL,active INTEGER DEFAULT 0,CONSTRAINT companystoragelocations_pkey PRIMARY KEY (companystoragelocationid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
		{
			// QueueSeq comes from the caller rather than being fixed at "0".
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "companystoragelocation",
				QueueSeq = queueSeq,
				Errors = false
			};
			request.Save();
		}
	}
}
