/*
 * Defines the companyfarmresponsibilitynotes table. It can also queue a re-download of the table's
 * rows for a device through a saved TableDataRequest.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmResponsibilityNote_DB
	{
        public static void CreateTable(List<string> ChangesToMake)
        {
            // A note belongs to one company and one farm. season and note are free text, and only
            // the note id is unique, so a farm and season can have several notes.
            ChangesToMake.Add("CREATE TABLE companyfarmresponsibilitynotes(" +
            "companyfarmresponsibilitynoteid GUID NOT NULL," +
            "companyid GUID NOT NULL," +
            "farmid GUID NOT NULL," +
            "season TEXT," +
            "note TEXT," +
            "deleted INTEGER DEFAULT 0," +
            "CONSTRAINT companyfarmresponsibilitynotes_pkey PRIMARY KEY (companyfarmresponsibilitynoteid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// The ObjectType is the table name without its final s. The request is written to the
        /// login database, not the user database, and any earlier request of this type stays in
        /// place.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest groups = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            groups.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            groups.ObjectType = "companyfarmresponsibilitynote";
            groups.QueueSeq = "0";
            groups.Errors = false;
            groups.Save();
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
