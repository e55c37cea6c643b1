/*
 * Builds the schema for the adjacentcropreportfiles table, which ties an adjacent crop report ID
 * to a file reference ID. CreateTable only appends SQL to the caller's list and runs nothing
 * itself, while InitializeData and Update1 add nothing.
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
	public static class AdjacentCropReportFile_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE adjacentcropreportfiles(adjacentcropreportfileid GUID NOT NULL,adjacentcropreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,filereferenceid GUID NOT NULL,CONSTRAINT adjacentcropreportfiles_pkey PRIMARY KEY (adjacentcropreportfileid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
