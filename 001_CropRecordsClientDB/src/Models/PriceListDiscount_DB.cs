/*
 * Holds the pricelistdiscounts schema, where each row belongs to a price list and carries a range
 * minimum and maximum with units, a discount, a description, a discount group and an active flag.
 * It also lets a caller request the table's rows again. ReDownloadData saves a TableDataRequest
 * from sequence "0" against the user's login database.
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
	public static class PriceListDiscount_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE pricelistdiscounts(pricelistdiscountid GUID NOT NULL,pricelistid GUID NOT NULL,rangemin REAL DEFAULT 0.0,rangemax REAL DEFAULT 0.0,rangeunits Text,discount REAL DEFAULT 0.0,active INTEGER DEFAULT 0,description Text,discountgroup Text,deleted INTEGER DEFAULT 0,CONSTRAINT pricelistdiscounts_pkey PRIMARY KEY (pricelistdiscountid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "pricelistdiscounts",
				QueueSeq = "0",
				Errors = false
			};
			request.Save();
		}
	}
}
