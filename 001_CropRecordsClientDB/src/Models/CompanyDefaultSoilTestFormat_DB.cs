/*
 * Defines the companydefaultsoiltestformats table. It can also queue a fresh download of the
 * table's rows for one device by saving a TableDataRequest in the login database.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public class CompanyDefaultSoilTestFormat_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            // Keyed on companyid, so each company holds at most one default format id.
            ChangesToMake.Add("CREATE TABLE companydefaultsoiltestformats(" +
			"companyid GUID NOT NULL," +
			"soiltestreportformatid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"CONSTRAINT companydefaultsoiltestformats_pkey PRIMARY KEY (companyid));");
		}

		public static void Update1(List<string> ChangesToMake)
		{
		}

		/// <summary>
		/// Clears this device's earlier requests of the same object type first, then saves one new
		/// request with QueueSeq 0 and Errors false.
		/// </summary>
		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "companydefaultsoiltestformat", clientDeviceUser.ClientDeviceID);

			TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			groups.ObjectType = "companydefaultsoiltestformat";
			groups.QueueSeq = "0";
			groups.Errors = false;
			groups.Save();
		}
	}
}
