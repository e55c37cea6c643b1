/*
 * Holds the soilsamples schema, five numbered upgrade steps and a re-download request, and it
 * works only through side effects. The SQL text goes into ChangesToMake, and nothing runs here.
 * Each UpdateN adds columns with ALTER TABLE and then fills them on existing rows with UPDATE, so
 * within a step the ALTER must come first. CreateTable already lists every column the updates add,
 * so a new column belongs in both places. ReDownloadData clears this device's requests for
 * "soilsample" and then saves a new one at queue sequence "0".
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public class SoilSample_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE soilsamples(soilsampleid GUID NOT NULL,fieldworkordersoiltestid GUID NOT NULL,fieldoperationid GUID NOT NULL,companyid GUID NOT NULL,farmid GUID NOT NULL,fieldid GUID NOT NULL,cropplantingid GUID NULL,soiltestsamplenameid GUID NULL,samplename TEXT NULL,depth TEXT NULL,priority INTEGER DEFAULT 0,notes TEXT NULL,lab TEXT NULL,sampleddateticks INTEGER DEFAULT 0,receivedbylabticks INTEGER DEFAULT 0,importdateticks INTEGER DEFAULT 0,soiltestid GUID NULL,package TEXT NULL,invoicepackage TEXT NULL,batchid TEXT DEFAULT '',batchsamplenumber INTEGER DEFAULT -1,statushistory TEXT DEFAULT '',requiresredo INTEGER DEFAULT 0,machinesimported INTEGER DEFAULT 0,redomachines INTEGER DEFAULT 0,preparedbylabticks INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT soilsamples_pkey PRIMARY KEY (soilsampleid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN fieldworkordersoiltestid GUID");
            // Runs after the ALTER so that the column exists, and writes one fixed value into
            // every row already present.
            ChangesToMake.Add("UPDATE soilsamples SET fieldworkordersoiltestid='00000000-0000-0000-0000-000000000000' ");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            // These ALTER statements have no DEFAULT, unlike the matching columns in CreateTable.
            // The UPDATE after each one is what gives the rows already present a value instead of
            // NULL.
            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN batchid TEXT");
            ChangesToMake.Add("UPDATE soilsamples SET batchid='' ");


            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN batchsamplenumber INTEGER");
            ChangesToMake.Add("UPDATE soilsamples SET batchsamplenumber=-1 ");

            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN statushistory TEXT");
            ChangesToMake.Add("UPDATE soilsamples SET statushistory='' ");
        }
        public static void Update3(List<string> ChangesToMake)
        {
            // Here the ALTER declares DEFAULT 0 and the UPDATE sets the same 0, so existing rows
            // end up with 0 either way.
            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN requiresredo INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE soilsamples SET requiresredo=0");

            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN machinesimported INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE soilsamples SET machinesimported=0");
        }
        public static void Update4(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN redomachines INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE soilsamples SET redomachines=0");
        }
        public static void Update5(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE soilsamples ADD COLUMN preparedbylabticks INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE soilsamples SET preparedbylabticks=0");
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            string queueSeq = "0";
            // The type string passed here and the ObjectType set below are the same literal. They
            // must stay equal for the clear to cover the type of the new request.
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "soilsample", clientDeviceUser.ClientDeviceID);

            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "soilsample";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }



    }
}
