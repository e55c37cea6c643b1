/*
 * Defines the companycontactroles table, which records which roles a contact holds in a company.
 * CreateTable appends the statement to a caller's list, and the other steps do nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyContactRole_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Each role is a separate integer flag defaulting to 0. A row inserted with only its
			// three ids therefore holds no roles and has active 0. GetFromContactAndCompany reads
			// only rows whose deleted is 0.
			ChangesToMake.Add("CREATE TABLE companycontactroles(" +
			"companycontactroleid GUID NOT NULL," +
			"contactid GUID NOT NULL," +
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
			"iscompanyadministrator INTEGER DEFAULT 0,"+
			"CONSTRAINT companycontactroles_pkey PRIMARY KEY (companycontactroleid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
    }
}
