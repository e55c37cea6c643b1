/*
 * Defines the farmsoilsamplingdefaults table and queues a fresh download of its data. CreateTable
 * only adds SQL text to the caller's list. ReDownloadData first calls DeleteAllRequestsOfType for
 * this object type and device. It then saves one new TableDataRequest with queue sequence "0" and
 * Errors false.
 */
using System.Collections.Generic;


namespace CropRecordsClientDB.Models
{
    public class FarmSoilSamplingDefault_DB
    {

        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE farmsoilsamplingdefaults(farmsoilsamplingdefaultid GUID NOT NULL,farmid GUID NOT NULL,defaultsettingsjson Text default '',jsonversion Text default '',deleted INTEGER DEFAULT 0,CONSTRAINT farmsoilsamplingdefaults_pkey PRIMARY KEY (farmsoilsamplingdefaultid));");
        }
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            string queueSeq = "0";
            // The type string here and the ObjectType set below are the same literal, and they
            // must change together for the clear and the new request to match.
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "farmsoilsamplingdefault", clientDeviceUser.ClientDeviceID);

            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "farmsoilsamplingdefault";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
