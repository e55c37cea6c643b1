/*
 * Defines the local taggedpoints table and queues a full re-download of tagged points from the
 * server. The columns match the fields that the tagged-point factory fills from a revision. The
 * factory's date comes from ticks read as UTC, which is stored in datecreatedticks.
 */
using System.Collections.Generic;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    public static class TaggedPoint_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"CREATE TABLE taggedpoints(taggedpointid GUID NOT NULL,parentobjectid GUID NOT NULL,parentobjecttype text,description text,taggedpointtype text,latitude REAL DEFAULT 0.0,longitude REAL DEFAULT 0.0,datecreatedticks INTEGER DEFAULT 0,contactid GUID NOT NULL,createdby text,deleted INTEGER DEFAULT 0,CONSTRAINT taggedpoints_pkey PRIMARY KEY (taggedpointid));");
        }

        /// <summary>
        /// Tagged points get no seed rows, so this does nothing.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// ObjectType matches the "taggedpoint" name under which the received-object factory is
        /// registered. The request is saved against the login database.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            // request all tissue objects (should only have to be done in dev or if download fails midway)
            new TableDataRequest(clientDeviceUser.LoginDBInfo
            )
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "taggedpoint",
                QueueSeq = "0",
                Errors = false,
            }.Save();
        }

    }
}
