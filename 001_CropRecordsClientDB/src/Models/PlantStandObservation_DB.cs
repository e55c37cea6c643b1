/*
 * Defines the plantstandobservations table, two upgrade steps for tables built without its later
 * columns, and a reset of the table's download request. Update1 adds the six filerefrot REAL
 * columns, and Update2 adds the per-zone count, row spacing and count length text columns. Every
 * added column carries a DEFAULT, so existing rows get a value without a separate UPDATE.
 * ReDownloadData clears requests of this object type for the device before saving a new one
 * starting from sequence "0".
 */
using System.Collections.Generic;
using CropRecordsCore;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http;
using System.Text.Json;
using CropRecordsPCL;

namespace CropRecordsClientDB.Models
{
	public static class PlantStandObservation_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Every GUID column is NOT NULL with no default, so inserts must supply each zone and
			// field file reference, contact, work order, operation and GPS location ID.
			ChangesToMake.Add("CREATE TABLE plantstandobservations(plantstandobservationid GUID NOT NULL,deleted INTEGER default 0,cropplantingid GUID NOT NULL,fieldid GUID NOT NULL,plantstandunit Text,plantstandzone1 REAL DEFAULT 0.0,plantstandzone2 REAL DEFAULT 0.0,plantstandzone3 REAL DEFAULT 0.0,plantstandzone4 REAL DEFAULT 0.0,plantstandzone5 REAL DEFAULT 0.0,plantstandavg REAL DEFAULT 0.0,filereferenceidzone1 GUID NOT NULL,filereferenceidzone2 GUID NOT NULL,filereferenceidzone3 GUID NOT NULL,filereferenceidzone4 GUID NOT NULL,filereferenceidzone5 GUID NOT NULL,notes text,filereferenceidfield GUID NOT NULL,farmcontactid GUID NOT NULL,observationdateticks INTEGER default 0,fieldworkorderid GUID NOT NULL,fieldoperationid GUID NOT NULL,gpslocationid GUID NOT NULL,complete INTEGER default 0,filerefrotzone1 REAL DEFAULT 0.0,filerefrotzone2 REAL DEFAULT 0.0,filerefrotzone3 REAL DEFAULT 0.0,filerefrotzone4 REAL DEFAULT 0.0,filerefrotzone5 REAL DEFAULT 0.0,filerefrotfield REAL DEFAULT 0.0,plantstandcountszone1 Text,plantstandcountszone2 Text,plantstandcountszone3 Text,plantstandcountszone4 Text,plantstandcountszone5 Text,rowspacing Text,plantstandcountlength Text,CONSTRAINT plantstandobservations_pkey PRIMARY KEY (plantstandobservationid));");
		}
		/// <summary>
		/// Each ALTER carries DEFAULT 0.0, so rows already in the table read 0.0 in the new
		/// columns. Precondition: none of these columns exist yet.
		/// </summary>
		public static void Update1(List<string> ChangesToMake)
		{
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN filerefrotzone1 REAL DEFAULT 0.0");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN filerefrotzone2 REAL DEFAULT 0.0");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN filerefrotzone3 REAL DEFAULT 0.0");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN filerefrotzone4 REAL DEFAULT 0.0");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN filerefrotzone5 REAL DEFAULT 0.0");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN filerefrotfield REAL DEFAULT 0.0");
		}
		/// <summary>
		/// Adds the text columns with DEFAULT '', so existing rows read an empty string rather than
		/// NULL.
		/// </summary>
		public static void Update2(List<string> ChangesToMake)
		{
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN plantstandcountszone1 Text DEFAULT ''");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN plantstandcountszone2 Text DEFAULT ''");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN plantstandcountszone3 Text DEFAULT ''");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN plantstandcountszone4 Text DEFAULT ''");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN plantstandcountszone5 Text DEFAULT ''");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN rowspacing Text DEFAULT ''");
			ChangesToMake.Add("ALTER TABLE plantstandobservations ADD COLUMN plantstandcountlength Text DEFAULT ''");
		}

		public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
		{
			// This call uses the same object type and device ID as the request below and runs
			// before that request's Save, so the new request is never among those it targets.
			TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "plantstandobservation", clientDeviceUser.ClientDeviceID);

			// QueueSeq is fixed at "0" here, while the storage location tables take theirs from
			// the caller.
			TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo)
			{
				ClientDeviceID = clientDeviceUser.ClientDeviceID,
				ObjectType = "plantstandobservation",
				QueueSeq = "0",
				Errors = false
			};
			request.Save();
		}
	}
}
