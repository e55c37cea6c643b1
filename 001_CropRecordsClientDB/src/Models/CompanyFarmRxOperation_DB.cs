/*
 * Defines the companyfarmrxoperations table and can queue a new download of its rows for a device.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmRxOperation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// An operation belongs to a company, a farm and a season. operation and operationtype
			// are free text with no constraint on their values.
			ChangesToMake.Add("CREATE TABLE companyfarmrxoperations(" +
			"companyfarmrxoperationid GUID NOT NULL," +
			"companyid GUID NOT NULL," +
			"farmid GUID NOT NULL," +
			"season TEXT," +
			"operation TEXT," +
			"operationtype TEXT," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companyfarmrxoperations_pkey PRIMARY KEY (companyfarmrxoperationid));");
		}

		public static void InitializeData(DBInfo dbinfo)
		{
		}

		/// <summary>
		/// Adds a request for companyfarmrxoperation data to the login database for this device,
		/// leaving earlier requests in place.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companyfarmrxoperation";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
