/*
 * Builds the schema for the cropreportfiles table, which links a crop report ID to a file
 * reference ID. Only CreateTable appends SQL; InitializeData and Update1 leave the caller's list
 * untouched.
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
	public static class CropReportFile_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE cropreportfiles(cropreportfileid GUID NOT NULL,cropreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,filereferenceid GUID NOT NULL,CONSTRAINT cropreportfiles_pkey PRIMARY KEY (cropreportfileid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
