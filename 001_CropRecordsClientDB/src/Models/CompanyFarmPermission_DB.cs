/*
 * Defines the companyfarmpermissions table, which records which roles and permissions apply for a
 * farm and company. CreateTable appends its statement to a caller's list, and the other steps do
 * nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmPermission_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Has the same flag columns as companycontactroles except iscompanyadministrator.
			// Every flag defaults to 0, so a row inserted with only its ids grants nothing and has
			// active 0.
			ChangesToMake.Add("CREATE TABLE companyfarmpermissions(" +
			"companyfarmpermissionid GUID NOT NULL," +
			"farmid GUID NOT NULL," +
			"companyid GUID NOT NULL," +
			"isconsultant INTEGER DEFAULT 0," +
			"isfarmer INTEGER DEFAULT 0," +
			"isowner INTEGER DEFAULT 0," +
			"issprayoperator INTEGER DEFAULT 0," +
			"isharvester INTEGER DEFAULT 0," +
			"isvariablerateoperator INTEGER DEFAULT 0," +
			"isseederoperator INTEGER DEFAULT 0," +
			"issoiltestoperator INTEGER DEFAULT 0," +
			"isfieldoperator INTEGER DEFAULT 0," +
			"isfertilizeroperator INTEGER DEFAULT 0," +
			"isfieldscoutingoperator INTEGER DEFAULT 0," +
			"wholefarmpermission INTEGER DEFAULT 0," +
			"deleted INTEGER DEFAULT 0," +
			"active INTEGER DEFAULT 0," +
            "CONSTRAINT companyfarmpermissions_pkey PRIMARY KEY (companyfarmpermissionid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
    }
}
