/*
 * Builds the schema for the pricelistpermissions table, which pairs a party, given by an ID and a
 * party type, with a price list, an active flag and an integer priority. InitializeData and
 * Update1 add nothing to the caller's list.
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
	public static class PriceListPermission_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE pricelistpermissions(pricelistpermissionid GUID NOT NULL,partyid GUID NOT NULL,partytype TEXT,pricelistid GUID NOT NULL,active INTEGER DEFAULT 0,priority INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT pricelistpermissions_pkey PRIMARY KEY (pricelistpermissionid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{

		}
	}
}
