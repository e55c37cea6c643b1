/*
 * Defines the variableratemapreportprescriptiongroups table and queues a fresh download of it.
 * CreateTable only adds SQL to the caller's list, and Update1 adds nothing. ReDownloadData first
 * calls DeleteAllRequestsOfType for this object type and device. It then saves one new
 * TableDataRequest with queue sequence "0" and Errors false.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public class VariableRateMapReportPrescriptionGroup_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variableratemapreportprescriptiongroups(variableratemapreportprescriptiongroupid GUID NOT NULL,variableratemapreportid GUID NOT NULL,filename TEXT DEFAULT '',deleted INTEGER DEFAULT 0,CONSTRAINT variableratemapreportprescriptiongroups_pkey PRIMARY KEY (variableratemapreportprescriptiongroupid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            string queueSeq = "0";
            // This literal and the ObjectType assigned below must stay identical, or the clear and
            // the saved request would name different types.
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "variableratemapreportprescriptiongroup", clientDeviceUser.ClientDeviceID);

            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "variableratemapreportprescriptiongroup";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }


}
