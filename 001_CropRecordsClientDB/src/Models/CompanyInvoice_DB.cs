/*
 * Defines the companyinvoices table, upgrades an older form of it, and can queue a fresh download
 * of its rows.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyInvoice_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// The invoice body is stored as JSON text in invoicejson. invoicedateticks and
			// released default to 0.
			ChangesToMake.Add("CREATE TABLE companyinvoices(" +
			"companyinvoiceid GUID NOT NULL," +
			"companyid GUID NOT NULL," +
			"growerid GUID NOT NULL," +
			"invoicejson TEXT," +
			"invoicedateticks INTEGER DEFAULT 0," +
			"invoicedescription TEXT," +
			"released INTEGER DEFAULT 0," +
			"invoicetype TEXT," +
			"season TEXT," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companyinvoices_pkey PRIMARY KEY (companyinvoiceid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
		}
		
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companyinvoice";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
		}

		/// <summary>
		/// Only valid on a table built before invoicetype and season existed. On a table from the
		/// current CreateTable, the ALTER statements fail because those columns are already
		/// present. The UPDATE must come after both ALTERs, and it sets every existing row to empty
		/// strings rather than NULL.
		/// </summary>
		public static void Update1(List<string> ChangesToMake)
		{
			ChangesToMake.Add("ALTER TABLE companyinvoices ADD COLUMN invoicetype TEXT");
			ChangesToMake.Add("ALTER TABLE companyinvoices ADD COLUMN season TEXT");
			ChangesToMake.Add("UPDATE companyinvoices SET invoicetype='',season='' ");
        }
	}
}
