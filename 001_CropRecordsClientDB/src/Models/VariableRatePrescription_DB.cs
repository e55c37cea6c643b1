/*
 * Defines the variablerateprescriptions table, two upgrade steps and a download request. Every
 * method either adds SQL to the caller's list or saves a request, and none reads the table. The
 * five columns Update1 adds and the one Update2 adds also appear in CreateTable, so a new column
 * must be added in both places.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class VariableRatePrescription_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variablerateprescriptions(variablerateprescriptionid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,mapfilereferenceid GUID NOT NULL,prescriptionfilename Text,prescriptionfilereferenceid GUID NOT NULL,machinecontrollertype Text,prescriptionformat Text,prescriptionjson Text,farmcontactid GUID NOT NULL,notes Text,description Text,fieldworkorderid GUID NOT NULL,prescriptiondate INTEGER DEFAULT 0,prescriptiontype Text,mapfilereferenceid2 GUID NOT NULL,map2name Text,legendfilereferenceid1 GUID NOT NULL,legendfilereferenceid2 GUID NOT NULL,npkstotalscropyear INTEGER DEFAULT 0,CONSTRAINT variablerateprescriptions_pkey PRIMARY KEY (variablerateprescriptionid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE variablerateprescriptions ADD COLUMN prescriptiontype text");
            ChangesToMake.Add("ALTER TABLE variablerateprescriptions ADD COLUMN mapfilereferenceid2 GUID");
            ChangesToMake.Add("ALTER TABLE variablerateprescriptions ADD COLUMN map2name Text");
            ChangesToMake.Add("ALTER TABLE variablerateprescriptions ADD COLUMN legendfilereferenceid1 GUID");
            ChangesToMake.Add("ALTER TABLE variablerateprescriptions ADD COLUMN legendfilereferenceid2 GUID");
            // This one UPDATE fills all five new columns on rows already present, so it has to
            // come after every ALTER above it because it names each added column. The ALTERs give
            // no DEFAULT, so without it those rows would hold NULL.
            ChangesToMake.Add("UPDATE variablerateprescriptions SET prescriptiontype='',mapfilereferenceid2='00000000-0000-0000-0000-000000000000',map2name='',legendfilereferenceid1='00000000-0000-0000-0000-000000000000',legendfilereferenceid2='00000000-0000-0000-0000-000000000000'");
        }
        public static void Update2(List<string> ChangesToMake)
        {
            // The DEFAULT 0 here gives existing rows a value, so this step needs no separate
            // UPDATE.
            ChangesToMake.Add("ALTER TABLE variablerateprescriptions ADD COLUMN npkstotalscropyear INTEGER DEFAULT 0;");
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            // The queue sequence comes from the caller, and no earlier requests for this type are
            // removed before the new one is saved.
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "variablerateprescription";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }

    }
}
