/*
 * Supplies the schema steps for the soiltestsamplenames table. CreateTable appends its CREATE
 * statement to a list of changes the caller runs later, InitializeData and the three update steps
 * add nothing, and ReDownloadData queues a request for the server to send the table's data again.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// The soiltestsamplenames table, with the columns that SoilTestSampleName reads and writes.
    /// </summary>
    public static class SoilTestSampleName_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // samplename uses COLLATE NOCASE, so equality and ordering on it ignore ASCII letter
            // case; soiltestsamplenameid is the primary key.
            ChangesToMake.Add("CREATE TABLE soiltestsamplenames(soiltestsamplenameid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,fieldid GUID NOT NULL,soiltestfieldareaid GUID NOT NULL,samplename TEXT COLLATE NOCASE,sortorder INTEGER DEFAULT 0,locations TEXT,samplingmethod TEXT,CONSTRAINT soiltestsamplenames_pkey PRIMARY KEY (soiltestsamplenameid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// CreateTable already holds every column, so Update1 to Update3 have nothing to change.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
        }

        public static void Update2(List<string> ChangesToMake)
        {
        }

        public static void Update3(List<string> ChangesToMake)
        {
        }

        /// <summary>
        /// Downloads nothing itself: it saves a TableDataRequest naming this device, the
        /// soiltestsamplename object type and the given queue sequence, with Errors starting as
        /// false.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "soiltestsamplename";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
