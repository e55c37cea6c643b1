/*
 * Defines the baymapreports table by appending its CREATE TABLE statement to a caller's list.
 * InitializeData seeds nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class BayMapReports_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// farmid and farmcontactid are required. reportdateticks holds the date as an integer
			// tick count and is 0 when an insert omits it.
			ChangesToMake.Add("CREATE TABLE baymapreports(" +
			"baymapreportid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"farmid GUID NOT NULL," +
			"description text," +
			"farmcontactid GUID NOT NULL," +
			"reportdateticks INTEGER DEFAULT 0," +
			"CONSTRAINT baymapreport_pkey PRIMARY KEY (baymapreportid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
        }
	}
}
