/*
 * Supplies the companysalesregioncontacts table schema and queues its data download. CreateTable
 * appends SQL text to the caller's ChangesToMake list rather than running it. InitializeData and
 * Update1 add nothing. ReDownloadData saves one new download request without first removing
 * pending ones of the same type.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CompanySalesRegionContact_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Links a sales region to a contact by ID, with a free-text responsibility; all three
            // ID columns are NOT NULL with no default, so every insert must supply them.
            ChangesToMake.Add(@"CREATE TABLE companysalesregioncontacts(companysalesregioncontactid GUID NOT NULL,companysalesregionid GUID NOT NULL,contactid  GUID NOT NULL,responsibility TEXT,deleted INTEGER DEFAULT 0,CONSTRAINT companysalesregioncontacts_pkey PRIMARY KEY (companysalesregioncontactid));");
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
                ObjectType = "companysalesregioncontact",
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
