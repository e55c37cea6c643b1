/*
 * Supplies the companyvrlegends schema, one legenddata TEXT value per legend row tied to a company
 * ID, and queues its download. CreateTable only appends SQL to ChangesToMake. InitializeData and
 * Update1 add nothing. ReDownloadData saves a new "companyvrlegend" request without clearing
 * earlier ones.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CompanyVRLegend_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"CREATE TABLE companyvrlegends(companyvrlegendid GUID NOT NULL,companyid GUID NOT NULL,legenddata TEXT,deleted INTEGER DEFAULT 0,CONSTRAINT companyvrlegends_pkey PRIMARY KEY (companyvrlegendid));");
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
                ObjectType = "companyvrlegend",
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
