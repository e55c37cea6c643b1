/*
 * Builds the schema for the adjacentcropreports table, where each row holds a farm, farm contact,
 * crop year, crop filter and integer report date, with reportdatajson and reportdataversion kept
 * as text. CreateTable appends the statement to the caller's list; the other methods do nothing.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using CropRecordsCore;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Models
{
	public static class AdjacentCropReport_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE adjacentcropreports(adjacentcropreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmcontactid GUID NOT NULL,cropyear integer DEFAULT 0,cropfilter Text,farmid GUID NOT NULL,reportdate INTEGER DEFAULT 0,reportdataversion Text,reportdatajson Text,CONSTRAINT adjacentcropreports_pkey PRIMARY KEY (adjacentcropreportid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
