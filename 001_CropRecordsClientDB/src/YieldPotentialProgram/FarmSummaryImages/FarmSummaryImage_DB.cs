/*
 * Supplies the DDL for the farm summary image table and queues a fresh download of its data.
 * CreateTable only appends the statement to the caller's list; running it is left to the caller.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages
{
    public static class FarmSummaryImage_DB
    {
        public static void CreateTable(List<string> changesToMake)
        {
            changesToMake.Add("CREATE TABLE farmsummaryimages (farmsummaryimageid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,cropyear INTEGER NOT NULL,summaryimagetype TEXT DEFAULT '',summaryimagename TEXT DEFAULT '',sourcedatahash  TEXT DEFAULT '',sourcedatahashmethod TEXT DEFAULT '',summaryimagefilereferenceid GUID NOT NULL,imagedateticks INTEGER DEFAULT 0,showonreport INTEGER DEFAULT 0,description TEXT DEFAULT '',CONSTRAINT farmsummaryimages_pkey PRIMARY KEY (farmsummaryimageid));");
        }
        /// <summary>
        /// Existing requests of this type for the device are removed first, then one new request is
        /// saved with QueueSeq "0" and Errors cleared.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "farmsummaryimages", clientDeviceUser.ClientDeviceID);
            TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tdr.ObjectType = "farmsummaryimages";
            tdr.QueueSeq = "0";
            tdr.Errors = false;
            tdr.Save();
        }
    }
}
