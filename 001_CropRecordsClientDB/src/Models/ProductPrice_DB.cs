/*
 * Holds the productprices schema, an upgrade that adds productgroup, and a request to download the
 * table again from sequence "0". Each row holds a product ID and a price list ID, from and to
 * dates stored as integers with their modes as text, and price, discount and listprice as REAL.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using CropRecordsCore;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR.Client;

namespace CropRecordsClientDB.Models
{
	public static class ProductPrice_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE productprices(productpriceid GUID NOT NULL,productid GUID NOT NULL,datefrom INTEGER DEFAULT 0,dateto INTEGER DEFAULT 0,datefrommode Text,datetomode Text,deleted INTEGER DEFAULT 0,priceunit Text,description Text,pricelistid GUID NOT NULL,price REAL DEFAULT 0.0,discount REAL DEFAULT 0.0,listprice REAL DEFAULT 0.0,productcategory Text,calculateprice INTEGER DEFAULT 0,productgroup Text,CONSTRAINT productprices_pkey PRIMARY KEY (productpriceid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
			// Productgroup is added with no default, so the UPDATE fills it with an empty string
			// and existing rows do not hold NULL.
			ChangesToMake.Add("ALTER TABLE productprices ADD COLUMN productgroup text");
			ChangesToMake.Add("UPDATE productprices SET productgroup=''");
		}

		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "productprices",
				QueueSeq = "0",
				Errors = false
			};
			request.Save();
		}

	}
}
