/*
 * Defines the companycropsettings table by appending its CREATE TABLE statement to the caller's
 * list. InitializeData seeds nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyCropSetting_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Rows are keyed by their own id, so the schema allows more than one setting row for
			// the same company and crop. favorite is a 0/1 flag.
			ChangesToMake.Add("CREATE TABLE companycropsettings(" +
			"companycropsettingid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"companyid GUID NOT NULL," +
			"cropid GUID NOT NULL," +
			"vrshortname Text," +
			"vrfertlimitgroup Text,"+
			"vrprescfileshortname Text,"+
			"favorite INTEGER DEFAULT 0,"+
			"CONSTRAINT companycropsettings_pkey PRIMARY KEY (companycropsettingid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
        }
	}
}
