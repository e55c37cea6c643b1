/*
 * Builds the schema for the fertilityplanreportpdfs table, where each row links a fertility plan
 * ID, farm, farm contact and file reference ID with an integer report date. CreateTable appends
 * the statement; InitializeData and Update1 add nothing.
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
	public static class FertilityPlantReportPDF_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE fertilityplanreportpdfs(fertilityplanreportpdfid GUID NOT NULL,deleted INTEGER DEFAULT 0,fertilityplanid GUID NOT NULL,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid GUID NOT NULL,reportdate INTEGER DEFAULT 0,CONSTRAINT fertilityplanreportpdfs_pkey PRIMARY KEY (fertilityplanreportpdfid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
