/*
 * Builds the schema statements and the re-download request for the map report prescriptions table.
 * CreateTable and Update1 only append SQL text to the caller's list, so the caller decides when
 * the statements run.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class VariableRateMapReportPrescription_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            // The created table already includes the prescription group column that Update1 adds,
            // so new databases need no upgrade step.
            ChangesToMake.Add("CREATE TABLE variableratemapreportprescriptions" +
            "(variableratemapreportprescriptionid GUID NOT NULL,deleted INTEGER DEFAULT 0,variableratemapreportid GUID NOT NULL," +
            "variablerateprescriptionid GUID NOT NULL,sortorder INTEGER DEFAULT 0,soilanalysisversion Text,soilanalysisjson Text," +
            "variableratemapreportprescriptiongroupid GUID DEFAULT '00000000-0000-0000-0000-000000000000',CONSTRAINT variableratemapreportprescriptions_pkey PRIMARY KEY (variableratemapreportprescriptionid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<String> changesToMake)
        {
            // Adds the group column to tables created without it, using the same default as
            // CreateTable. Running this on a table that already has the column would make SQLite
            // report a duplicate column.
            changesToMake.Add("ALTER TABLE variableratemapreportprescriptions ADD COLUMN variableratemapreportprescriptiongroupid GUID DEFAULT '00000000-0000-0000-0000-000000000000'");
        }

        /// <summary>
        /// Existing requests of this object type for the device are deleted first, so that exactly
        /// one fresh request is saved for it.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "variableratemapreportprescription", clientDeviceUser.ClientDeviceID);
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "variableratemapreportprescription";
            // The queue sequence starts at "0" and the error flag is cleared, so the saved request
            // starts from the beginning.
            tableDataRequest.QueueSeq = "0";
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
