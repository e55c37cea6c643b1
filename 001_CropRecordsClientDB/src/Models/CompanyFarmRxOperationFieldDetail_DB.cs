/*
 * Defines the companyfarmrxoperationfielddetails table, which holds per-field detail rows under an
 * operation. It can also queue a fresh download of those rows for a device.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmRxOperationFieldDetail_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Each row points at its parent companyfarmrxoperations row through
            // companyfarmrxoperationid. notrequired is a 0/1 flag that starts at 0.
            ChangesToMake.Add("CREATE TABLE companyfarmrxoperationfielddetails(" +
            "companyfarmrxoperationfielddetailid GUID NOT NULL," +
            "companyfarmrxoperationid GUID NOT NULL," +
            "fieldid GUID NOT NULL," +
            "notrequired INTEGER DEFAULT 0," +
            "deleted INTEGER DEFAULT 0," +
            "CONSTRAINT companyfarmrxoperationfielddetails_pkey PRIMARY KEY (companyfarmrxoperationfielddetailid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Saves a TableDataRequest for companyfarmrxoperationfielddetail with QueueSeq 0 and
        /// Errors false in the device's login database. Earlier requests are not cleared.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            groups.ObjectType = "companyfarmrxoperationfielddetail";
            groups.QueueSeq = "0";
            groups.Errors = false;
            groups.Save();
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
