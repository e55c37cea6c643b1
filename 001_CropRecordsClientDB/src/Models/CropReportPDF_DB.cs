/*
 * Builds the schema for the cropreportpdfs table, where each row holds a crop report, farm, farm
 * contact and file reference ID plus an integer report date. InitializeData and Update1 are empty.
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
	public static class CropReportPDF_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE cropreportpdfs(cropreportpdfid GUID NOT NULL,deleted INTEGER DEFAULT 0,cropreportid GUID NOT NULL,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid GUID NOT NULL,reportdate INTEGER DEFAULT 0,CONSTRAINT cropreportpdfs_pkey PRIMARY KEY (cropreportpdfid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
