/*
 * Each static class here stands for one SQLite table and adds SQL text to the list the caller
 * passes in; nothing here runs that SQL. CreateTable adds the full CREATE TABLE statement, and
 * each UpdateN adds the ALTER statements for that step, so an empty UpdateN or InitializeData adds
 * nothing for its table. The two ReDownloadData methods touch stored data rather than schema. They
 * remove the device's table data requests of one object type, then save a single new request of
 * that type with QueueSeq "0" and Errors false.
 */
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// The CREATE statement below already lists the same six REAL rotation columns that Update1
    /// adds, each defaulting to 0.0.
    /// </summary>
    public static class VRZoneObservation_DB
    {
        /// <summary>
        /// Adds one statement. Every GUID column is NOT NULL with no default, so each insert must
        /// supply all ten IDs, while deleted, complete and observationdateticks fall back to 0.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Original version of this table from here.
            ChangesToMake.Add("CREATE TABLE vrzoneobservations(vrzoneobservationid GUID NOT NULL,deleted INTEGER default 0,cropplantingid GUID NOT NULL,fieldid GUID NOT NULL,filereferenceidzone1 GUID NOT NULL,filereferenceidzone2 GUID NOT NULL,filereferenceidzone3 GUID NOT NULL,filereferenceidzone4 GUID NOT NULL,filereferenceidzone5 GUID NOT NULL,notes text,filereferenceidfield GUID NOT NULL,farmcontactid GUID NOT NULL,observationdateticks INTEGER default 0,fieldworkorderid GUID NOT NULL,fieldoperationid GUID NOT NULL,gpslocationid GUID NOT NULL,complete INTEGER default 0,filerefrotzone1 REAL DEFAULT 0.0,filerefrotzone2 REAL DEFAULT 0.0,filerefrotzone3 REAL DEFAULT 0.0,filerefrotzone4 REAL DEFAULT 0.0,filerefrotzone5 REAL DEFAULT 0.0,filerefrotfield REAL DEFAULT 0.0,CONSTRAINT vrzoneobservations_pkey PRIMARY KEY (vrzoneobservationid));");
        }

        /// <summary>
        /// Adds six separate statements because one SQLite ALTER TABLE ADD COLUMN adds exactly one
        /// column.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            // Added angles for image files - v 3.69
            ChangesToMake.Add("ALTER TABLE vrzoneobservations ADD COLUMN filerefrotzone1 REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE vrzoneobservations ADD COLUMN filerefrotzone2 REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE vrzoneobservations ADD COLUMN filerefrotzone3 REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE vrzoneobservations ADD COLUMN filerefrotzone4 REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE vrzoneobservations ADD COLUMN filerefrotzone5 REAL DEFAULT 0.0");
            ChangesToMake.Add("ALTER TABLE vrzoneobservations ADD COLUMN filerefrotfield REAL DEFAULT 0.0");
        }
    }
    /// <summary>
    /// The CREATE statement is the only schema text this class adds; Update1 and Update2 add
    /// nothing to the list.
    /// </summary>
    public static class CropPlantingSummaryImage_DB
    {
        /// <summary>
        /// Only the key, cropplantingid, fieldid and summaryimagefilereferenceid must be supplied;
        /// the text columns default to '' and imagedateticks and showOnReport default to 0.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            //v3.84, Changed 'cropplantingsummaryimages' originally from 'cropplantingimages'
            ChangesToMake.Add("CREATE TABLE cropplantingsummaryimages(cropplantingsummaryimageid GUID NOT NULL,deleted INTEGER default 0,cropplantingid GUID NOT NULL,fieldid GUID NOT NULL,summaryimagetype TEXT DEFAULT '',summaryimagename TEXT DEFAULT '',sourcedatahash TEXT DEFAULT '',sourcedatahashmethod TEXT DEFAULT '',summaryimagefilereferenceid GUID NOT NULL,imagedateticks INTEGER default 0,showOnReport INTEGER default 0,description TEXT DEFAULT '',CONSTRAINT cropplantingsummaryimages_pkey PRIMARY KEY (cropplantingsummaryimageid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
        public static void Update2(List<string> ChangesToMake)
        {
        }
        /// <summary>
        /// Needs a device user whose LoginDBInfo and ClientDeviceID identify the database and
        /// device the request belongs to.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            // This removal has to come before the Save below; in the reverse order the new request
            // would be one of those removed.
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "cropplantingsummaryimage", clientDeviceUser.ClientDeviceID);

            // ObjectType must be the same string passed to DeleteAllRequestsOfType above, or an
            // older request of this type would survive next to the new one.
            var tabledatarequest = new TableDataRequest(clientDeviceUser.LoginDBInfo)
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "cropplantingsummaryimage",
                QueueSeq = "0",
                Errors = false
            };
            tabledatarequest.Save();
        }

    }
    /// <summary>
    /// Same shape as CropPlantingSummaryImage_DB, but for yppreports and object type "yppreport".
    /// </summary>
    public static class YPPReport_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Only the key and cropplantingid are required; reportstatus defaults to '' and
            // deleted to 0.
            ChangesToMake.Add("CREATE TABLE yppreports(yppreportid GUID NOT NULL,cropplantingid GUID NOT NULL,reportstatus TEXT DEFAULT '',deleted INTEGER DEFAULT 0,CONSTRAINT yppreports_pkey PRIMARY KEY (yppreportid));");

        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
        public static void Update2(List<string> ChangesToMake)
        {
        }
        /// <summary>
        /// Works the same as the summary-image version: it removes this device's "yppreport"
        /// requests, then saves one new request.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "yppreport", clientDeviceUser.ClientDeviceID);

            var tabledatarequest = new TableDataRequest(clientDeviceUser.LoginDBInfo)
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "yppreport",
                QueueSeq = "0",
                Errors = false
            };
            tabledatarequest.Save();
        }
    }
    /// <summary>
    /// This class and the three like it that follow each build a link table. The layout is the same
    /// in each: its own key, deleted and obsolete flags defaulting to 0, one owner ID column and
    /// zoneconfigid.
    /// </summary>
    public static class CropVarietyZoneConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE cropvarietyzoneconfigs(cropvarietyzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropvarietyid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT cropvarietyzoneconfigs_pkey PRIMARY KEY (cropvarietyzoneconfigid));");
        }

        /// <summary>
        /// Empty, so the new table starts with no rows.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Adds nothing, so a database updated through here keeps the CreateTable layout.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
    public static class CropZoneConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE cropzoneconfigs(cropzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT cropzoneconfigs_pkey PRIMARY KEY (cropzoneconfigid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
    public static class FarmZoneConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE farmzoneconfigs(farmzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,farmid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT farmzoneconfigs_pkey PRIMARY KEY (farmzoneconfigid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
    /// <summary>
    /// Same layout as the other link tables, with herbicideid as the owner column.
    /// </summary>
    public static class HerbicideZoneConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE herbicidezoneconfigs(herbicidezoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,herbicideid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT herbicidezoneconfigs_pkey PRIMARY KEY (herbicidezoneconfigid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
    /// <summary>
    /// Same layout as the other link tables, with weedid as the owner column.
    /// </summary>
    public static class WeedZoneConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE weedzoneconfigs(weedzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,weedid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT weedzoneconfigs_pkey PRIMARY KEY (weedzoneconfigid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
    /// <summary>
    /// Holds the rows that the link tables above name by zoneconfigid; no FOREIGN KEY is declared,
    /// so SQLite does not check those references.
    /// </summary>
    public static class ZoneConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // COLLATE NOCASE makes comparisons and sorting on zoneconfigname ignore ASCII case, so
            // 'North' and 'north' match in a WHERE clause.
            ChangesToMake.Add("CREATE TABLE zoneconfigs(zoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,zoneconfigname TEXT COLLATE NOCASE,description TEXT,abbrev TEXT,CONSTRAINT zoneconfigs_pkey PRIMARY KEY (zoneconfigid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
}
