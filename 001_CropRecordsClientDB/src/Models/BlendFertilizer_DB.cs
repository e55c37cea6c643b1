/*
 * Builds the SQL for the blendfertilizers table and queues a refetch of its rows from the server.
 * CreateTable and Update1 only append statement text to the list the caller passes in; nothing is
 * executed here. ReDownloadDataFromBeginning first deletes this device's queued requests for the
 * "blendfertilizer" type, then saves one new request at sequence "0".
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB.Models
{
    public static class BlendFertilizer_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Each row is keyed by blendfertilizerid and points to a blend through blendid, which
            // is NOT NULL. The nutrient and percent-available columns default to 0, so an insert
            // that leaves them out reads back 0 rather than NULL.
            ChangesToMake.Add("CREATE TABLE blendfertilizers" +
                "(" +
                "blendfertilizerid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "blendid GUID NOT NULL," +
                "fertilizer Text," +
                "description Text," +
                "blendpercent REAL DEFAULT 0," +
                "n REAL DEFAULT 0," +
                "p REAL DEFAULT 0," +
                "k REAL DEFAULT 0," +
                "s REAL DEFAULT 0," +
                "cu REAL DEFAULT 0," +
                "b REAL  DEFAULT 0," +
                "zn REAL DEFAULT 0," +
                "mn REAL DEFAULT 0," +
                "fe REAL DEFAULT 0," +
                "mg REAL DEFAULT 0," +
                "ca REAL DEFAULT 0," +
                "cce REAL DEFAULT 0," +
                "organiccarbon REAL DEFAULT 0," +
                "gallonsuspertonne REAL DEFAULT 0," +
                "npercentavailable REAL DEFAULT 0," +
                "ppercentavailable REAL DEFAULT 0," +
                "kpercentavailable REAL DEFAULT 0," +
                "spercentavailable REAL DEFAULT 0," +
                "cupercentavailable REAL DEFAULT 0," +
                "bpercentavailable REAL DEFAULT 0," +
                "znpercentavailable REAL DEFAULT 0," +
                "mnpercentavailable REAL DEFAULT 0," +
                "fepercentavailable REAL DEFAULT 0," +
                "mgpercentavailable REAL DEFAULT 0," +
                "capercentavailable REAL DEFAULT 0," +
                "ccepercentavailable REAL DEFAULT 0," +
                "organiccarbonpercentavailable REAL DEFAULT 0," +
                "liquid INTEGER DEFAULT 0," +
                "coldescline1 Text," +
                "coldescline2 Text," +
                "defaultunits Text," +
                "vrshortname Text," +
                "packaging Text," +
                "CONSTRAINT blendfertilizers_pkey PRIMARY KEY (blendfertilizerid)" +
                ");");
        }

        public static void Update1(List<string> ChangesToMake)
        {
            // This step applies only to a table built before blendpercent existed. On a table from
            // the current CreateTable, SQLite rejects it as a duplicate column. DEFAULT 0 fills
            // the existing rows, so no UPDATE follows.
            ChangesToMake.Add("ALTER TABLE blendfertilizers ADD COLUMN blendpercent REAL DEFAULT 0");
        }

        /// <summary>
        /// The delete must run before the save. Otherwise the new request would be removed together
        /// with the old ones of the same type.
        /// </summary>
        public static void ReDownloadDataFromBeginning(ClientDeviceUser clientDeviceUser)
        {
            // Delete all requestes for this queue and start fresh
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "blendfertilizer", clientDeviceUser.ClientDeviceID);

            // Create a new TableDataRequest to get Data from the Server
            TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            request.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            // This string must match the type passed to DeleteAllRequestsOfType above, or the old
            // requests would stay alongside this one.
            request.ObjectType = "blendfertilizer";
            request.QueueSeq = "0";
            request.Errors = false;
            // The request is stored only by Save. If Save throws, the earlier requests of this
            // type are already gone.
            request.Save();
        }
    }
}
