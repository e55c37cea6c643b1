/*
 * Defines the addresses table. CreateTable appends its CREATE TABLE statement to the caller's
 * ChangesToMake list without touching a database, and InitializeData and Update1 do nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class Address_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// addressid is the primary key, every address part is nullable text, and deleted
			// starts at 0.
			ChangesToMake.Add("CREATE TABLE addresses(" +
			"addressid GUID NOT NULL," +
			"country TEXT," +
			"state TEXT," +
			"city TEXT," +
			"street TEXT," +
			"postalcode TEXT," +
			"attn TEXT," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT addresses_pkey PRIMARY KEY (addressid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
