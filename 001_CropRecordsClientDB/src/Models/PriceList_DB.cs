/*
 * Holds the pricelists schema, an upgrade that adds the pricelisttype column, and a request to
 * download the table again from sequence "0". The description column uses COLLATE NOCASE, so
 * comparisons and sorts on it ignore letter case.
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
	public static class PriceList_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE pricelists(pricelistid GUID NOT NULL,ownerid GUID NOT NULL,ownertype TEXT,active INTEGER DEFAULT 0,description Text COLLATE NOCASE,defaultpricelist INTEGER DEFAULT 0,pricelisttype TEXT,deleted INTEGER DEFAULT 0,CONSTRAINT pricelists_pkey PRIMARY KEY (pricelistid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}

		public static void Update1(List<string> ChangesToMake)
		{
			// The new column gets no default, so the UPDATE that follows sets it to an empty
			// string on every existing row instead of leaving NULL.
			ChangesToMake.Add("ALTER TABLE pricelists ADD COLUMN pricelisttype text");
			ChangesToMake.Add("UPDATE pricelists SET pricelisttype=''");
		}

		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "priceslists",
				QueueSeq = "0",
				Errors = false
			};
			request.Save();
		}
	}
}
