/*
 * Appends the CREATE statement for fieldlandlocations, a per-field table of place names, a shape,
 * a center point and a min/max latitude and longitude box, and queues a full re-download request
 * for the "fieldlandlocation" type.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Models;

public static class FieldLandLocation_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // Each row has its own id and fieldid is not unique, so a field may have several land
        // location rows; text columns default to '' and coordinates to 0.0.
        ChangesToMake.Add("CREATE TABLE fieldlandlocations(fieldlandlocationid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,landlocation Text DEFAULT '',country Text DEFAULT '',state Text DEFAULT '',city Text DEFAULT '',shape Text DEFAULT '',centerlat REAL DEFAULT 0.0,centerlon REAL DEFAULT 0.0,minlat REAL DEFAULT 0.0,maxlat REAL DEFAULT 0.0,minlon REAL DEFAULT 0.0,maxlon REAL DEFAULT 0.0,CONSTRAINT fieldlandlocations_pkey PRIMARY KEY (fieldlandlocationid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }

    public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
    {
        TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
        tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
        tdr.ObjectType = "fieldlandlocation";
        // The queue sequence is fixed at "0" rather than taken from the caller.
        tdr.QueueSeq = "0";
        tdr.Errors = false;
        tdr.Save();
    }
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
