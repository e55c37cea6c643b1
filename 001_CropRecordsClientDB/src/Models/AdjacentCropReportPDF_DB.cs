/*
 * Builds the schema for the adjacentcropreportpdfs table, keyed by its own GUID and holding an
 * adjacent crop report ID, farm, farm contact and file reference IDs, and a report date stored as
 * an integer. Only CreateTable contributes SQL; the other two methods are empty.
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
	public static class AdjacentCropReportPDF_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE adjacentcropreportpdfs(adjacentcropreportpdfid GUID NOT NULL,deleted INTEGER DEFAULT 0,adjacentcropreportid GUID NOT NULL,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid GUID NOT NULL,reportdate INTEGER DEFAULT 0,CONSTRAINT adjacentcropreportpdfs_pkey PRIMARY KEY (adjacentcropreportpdfid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
