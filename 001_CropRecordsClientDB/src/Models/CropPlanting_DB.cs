/*
 * Builds the SQL for the cropplantings table and queues a re-download of planting rows. Each row
 * ties a planting to a field, farm and field region, with acreage, crop year, neighbouring crops,
 * progress percentages and a date range. CreateTable already contains the indexes from Update1 and
 * the date columns from Update2, so those updates only suit tables built before them.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CropPlanting_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE cropplantings" +
                "(" +
                "cropplantingid GUID NOT NULL" +
                ",fieldid GUID NOT NULL" +
                ",farmid GUID NOT NULL" +
                ",acres REAL DEFAULT 0.0" +
                ",cropyear INTEGER DEFAULT 0" +
                ",deleted INTEGER DEFAULT 0" + 
                ",croptonorth TEXT" + 
                ",croptosouth TEXT" +
                ",croptoeast TEXT" + 
                ",croptowest TEXT" +
                ",plantingdescription TEXT COLLATE NOCASE" +
                ",acreslinkedtofield INTEGER DEFAULT 1" +
                ",seedingpercentcomplete INTEGER DEFAULT 0" +
                ",harvestpercentcomplete INTEGER DEFAULT 0" +
                ",active INTEGER DEFAULT 0" +
                ",fieldregionid GUID NOT NULL" +
                ",startdate TEXT DEFAULT '0001-01-01'" +
                ",enddate TEXT DEFAULT '0001-01-01'" +
                ",CONSTRAINT cropplantings_pkey PRIMARY KEY (cropplantingid)" + 
                ");");

            //INDEXES
            ChangesToMake.Add("CREATE INDEX cropplantings_primary_key ON cropplantings(cropplantingid);");
            ChangesToMake.Add("CREATE INDEX cropplantings_fieldid_key ON cropplantings(fieldid);");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Repeats CreateTable's two indexes for tables made before them. On a table that already
        /// has them, CREATE INDEX fails on the duplicate name.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            //INDEXES
            ChangesToMake.Add("CREATE INDEX cropplantings_primary_key ON cropplantings(cropplantingid);");
            ChangesToMake.Add("CREATE INDEX cropplantings_fieldid_key ON cropplantings(fieldid);");
        }

        /// <summary>
        /// Order matters here: both columns must exist before the UPDATE statements fill them.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE cropplantings add column startdate text default '0001-01-01';");
            ChangesToMake.Add("ALTER TABLE cropplantings add column enddate text default '0001-01-01';");
            // Backfills only rows still at the '0001-01-01' default with a cropyear above 0, using
            // string concatenation. A cropyear of 7 becomes '7-01-01', with no zero padding. Rows
            // with cropyear 0 keep the default.
            ChangesToMake.Add("UPDATE cropplantings set startdate=cropyear || '-01-01' where startdate='0001-01-01' and cropyear>0;");
            ChangesToMake.Add("UPDATE cropplantings set enddate=cropyear || '-12-31' where enddate='0001-01-01' and cropyear>0;");
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            // Requests of type 'cropplantings' and 'cropplanting' are both cleared, but the new
            // request is saved under the singular name only.
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "cropplantings", clientDeviceUser.ClientDeviceID);
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "cropplanting", clientDeviceUser.ClientDeviceID);
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "cropplanting";
            tableDataRequest.QueueSeq = "0";
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
