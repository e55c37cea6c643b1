/*
 * Defines the companydefaultmapbuilders table by appending its CREATE TABLE statement to a
 * caller's list. The other steps do nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyDefaultMapBuilder_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            // companyid alone is the primary key, so a company has at most one contactid here, and
            // a second insert for the same company fails.
            ChangesToMake.Add("CREATE TABLE companydefaultmapbuilders(" +
			"companyid GUID NOT NULL," +
			"contactid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companydefaultmapbuilders_pkey PRIMARY KEY (companyid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
    }
}
