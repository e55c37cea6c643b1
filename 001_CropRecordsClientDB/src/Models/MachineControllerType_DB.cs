/*
 * Holds the SQL that creates and migrates the machinecontrollertypes table, plus a call to refetch
 * its rows from the server. The table methods only append statements to the caller's list. Update1
 * to Update3 add columns that CreateTable already has, so they apply only to older tables.
 * ReDownloadData first clears this device's queued "machinecontrollertype" requests, then saves
 * one new request at sequence "0".
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.Models
{
    public static class MachineControllerType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // polygons is Text, so values such as "1,000+" or "N/A" fit.
            // GetMachineControllerMaxPolygonsInt in MachineControllerType_Manager turns strings of
            // that form into an int. prescriptiontemplate holds the placeholder text that
            // GetPrescriptionFileName fills in.
            ChangesToMake.Add("CREATE TABLE machinecontrollertypes" +
                "(" +
                "machinecontrollertypeid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "machinecontrollername Text COLLATE NOCASE," +
                "description Text COLLATE NOCASE," +
                "manufacturer Text," +
                "controllerversion Text," +
                "prescriptiontemplate Text," +
                "polygons Text," +
                "nocharsinname INTEGER DEFAULT 0," +
                "nocharsinfieldorcrop INTEGER DEFAULT 0," +
                "settingsjson Text DEFAULT ''," +
                "CONSTRAINT machinecontrollertypes_pkey PRIMARY KEY (machinecontrollertypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE machinecontrollertypes ADD COLUMN prescriptiontemplate text");
            ChangesToMake.Add("UPDATE machinecontrollertypes SET prescriptiontemplate=''");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE machinecontrollertypes ADD COLUMN polygons text");
            ChangesToMake.Add("ALTER TABLE machinecontrollertypes ADD COLUMN nocharsinname INTEGER");
            ChangesToMake.Add("ALTER TABLE machinecontrollertypes ADD COLUMN nocharsinfieldorcrop INTEGER");

            // One UPDATE sets all three new columns at once, turning the NULLs left by ADD COLUMN
            // into '' and 0.
            ChangesToMake.Add("UPDATE machinecontrollertypes SET polygons='', nocharsinname=0, nocharsinfieldorcrop=0");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE machinecontrollertypes ADD COLUMN settingsjson text");
            // Existing rows get an empty string rather than NULL for settingsjson.
            ChangesToMake.Add("UPDATE machinecontrollertypes SET settingsjson=''");
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            // Delete all requestes for this queue and start fresh
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "machinecontrollertype", clientDeviceUser.ClientDeviceID);

            // Create a new TableDataRequest to get Data from the Server
            TableDataRequest request = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            request.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            // This string must match the type passed to DeleteAllRequestsOfType above, or the old
            // requests would survive alongside this one.
            request.ObjectType = "machinecontrollertype";
            request.QueueSeq = "0";
            request.Errors = false;
            request.Save();
        }
    }
}
