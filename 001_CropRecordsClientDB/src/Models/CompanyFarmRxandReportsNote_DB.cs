/*
 * Defines the companyfarmrxandreportsnotes table and can queue a fresh download of its rows for a
 * device.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmRxandReportsNote_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Holds company, farm, season and note text, keyed only by the note id, so several
			// notes may share a farm and season.
			ChangesToMake.Add("CREATE TABLE companyfarmrxandreportsnotes(" +
			"companyfarmrxandreportsnoteid GUID NOT NULL," +
			"companyid GUID NOT NULL," +
			"farmid GUID NOT NULL," +
			"season TEXT," +
			"note TEXT," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companyfarmrxandreportsnotes_pkey PRIMARY KEY (companyfarmrxandreportsnoteid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		/// <summary>
		/// Saves one new request for companyfarmrxandreportsnote data, with QueueSeq 0 and Errors
		/// false, without removing older ones.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companyfarmrxandreportsnote";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
