/*
 * Defines the baymapreportfields table by appending its CREATE TABLE statement to a caller's list.
 * InitializeData seeds nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class BayMapReportFields_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Each row pairs one report id with one bay map id, and both are required. Only the
			// row's own id is unique, so the same pair can appear twice.
			ChangesToMake.Add("CREATE TABLE baymapreportfields(" +
			"baymapreportfieldid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"baymapreportid GUID NOT NULL," +
			"baymapid GUID NOT NULL," +
			"CONSTRAINT baymapreportfield_pkey PRIMARY KEY (baymapreportfieldid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
        }
	}
}
