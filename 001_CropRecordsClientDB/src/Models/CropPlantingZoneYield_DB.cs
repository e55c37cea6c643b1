/*
 * Builds the CREATE TABLE for cropplantingzoneyields and queues a re-download of its rows. Each
 * row has its own id and is tied to a planting and a zone name, holding yield statistics, zone
 * acres, a goal and a creation tick count.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CropPlantingZoneYield_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {

            ChangesToMake.Add("CREATE TABLE cropplantingzoneyields" +
                "(" +
                "cropplantingzoneyieldid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",cropplantingid GUID NOT NULL" +
                ",zone Text DEFAULT ''" +
                ",yieldaverage REAL DEFAULT 0.0" +
                ",yieldstddev REAL DEFAULT 0.0" +
                ",yieldmin REAL DEFAULT 0.0" +
                ",yieldmax REAL DEFAULT 0.0" +
                ",percentoffieldaverage REAL DEFAULT 0.0" +
                ",zoneacres REAL DEFAULT 0.0" +
                ",yieldgoal REAL DEFAULT 0.0" +
                ",datecreatedticks INTEGER DEFAULT 0" +
                ",yieldunit Text COLLATE NOCASE DEFAULT ''" +
                ",CONSTRAINT cropplantingzoneyields_pkey PRIMARY KEY (cropplantingzoneyieldid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

        /// <summary>
        /// Calls DeleteAllRequestsOfType for this type and device before saving, so the new request
        /// is not added alongside older ones of the same type. QueueSeq is fixed at '0' here rather
        /// than supplied by the caller.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "cropplantingzoneyield", clientDeviceUser.ClientDeviceID);
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "cropplantingzoneyield";
            tableDataRequest.QueueSeq = "0";
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
