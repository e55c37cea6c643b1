/*
 * Builds the schema for the surfactants table, with one GUID key, a deleted integer defaulting to
 * 0, and a surfactant name compared without regard to letter case. InitializeData adds no rows.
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
	public static class Surfactant_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE surfactants(surfactantid GUID NOT NULL,deleted INTEGER DEFAULT 0,surfactantname Text COLLATE NOCASE,CONSTRAINT surfactants_pkey PRIMARY KEY (surfactantid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
	}
}
