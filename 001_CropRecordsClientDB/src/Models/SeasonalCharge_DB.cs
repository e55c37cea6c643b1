/*
 * Holds the seasonalcharges schema and queues a re-download of seasonal charge data. A charge row
 * ties a company, grower, farm, field, crop planting and field work order together by GUID for one
 * season, all NOT NULL. It also holds a type, details, description, JSON text, the creating
 * contact, a tick timestamp and a notchargeable column. ReDownloadData saves one new request with
 * ObjectType "seasonalcharge" and QueueSeq "0". InitializeData and Update1 add nothing.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class SeasonalCharge_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // timestampticks, notchargeable and deleted are INTEGER columns that default to 0.
            ChangesToMake.Add(@"CREATE TABLE seasonalcharges(seasonalchargeid GUID NOT NULL,companyid GUID NOT NULL,growerid GUID NOT NULL,season TEXT,farmid GUID NOT NULL,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,fieldworkorderid GUID NOT NULL,seasonalchargetype TEXT,seasonalchargedetails TEXT,seasonalchargedescription TEXT,timestampticks INTEGER DEFAULT 0,createdbycontactid GUID NOT NULL,seasonalchargejson TEXT,notchargeable INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT seasonalcharges_pkey PRIMARY KEY (seasonalchargeid));");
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
                ObjectType = "seasonalcharge",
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
