/*
 * Defines the companyaddresses link table by appending its CREATE TABLE statement to a caller's
 * list. The data and Update1 steps do nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyAddress_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Links a company to an address by id. defaultaddress is a 0/1 flag, and the schema
			// does not stop one company from marking several addresses as default.
			ChangesToMake.Add("CREATE TABLE companyaddresses(" +
			"companyaddressid GUID NOT NULL," +
			"companyid GUID NOT NULL," +
			"addressid GUID NOT NULL," +
			"description TEXT," +
			"defaultaddress INTEGER DEFAULT 0," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companyaddresses_pkey PRIMARY KEY (companyaddressid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
    }
}
