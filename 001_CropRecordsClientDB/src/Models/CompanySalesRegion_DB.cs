/*
 * Supplies the companysalesregions table schema and queues its data download. CreateTable appends
 * SQL text to ChangesToMake for the caller to run. InitializeData and Update1 add nothing.
 * ReDownloadData saves a new request with ObjectType "companysalesregion" and QueueSeq "0",
 * leaving any pending ones in place.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CompanySalesRegion_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // salesregionboundary is plain TEXT, so the schema does not constrain its format.
            ChangesToMake.Add(@"CREATE TABLE companysalesregions(companysalesregionid GUID NOT NULL,companyid GUID NOT NULL,salesregionname TEXT,salesregionboundary TEXT,deleted INTEGER DEFAULT 0,CONSTRAINT companysalesregions_pkey PRIMARY KEY (companysalesregionid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            //Create a new download packet for this tableName/type
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo)
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "companysalesregion",
                QueueSeq = "0",
                Errors = false
            };
            tableDataRequest.Save();
        }
        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
