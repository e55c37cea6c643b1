/*
 * Appends the CREATE statement for fieldsoilproperties and queues a re-download request for the
 * "fieldsoilproperty" type.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class FieldSoilProperties_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // fieldid is the primary key, so each field has at most one row, holding its properties as
        // one JSON text with a version string beside it.
        ChangesToMake.Add("CREATE TABLE fieldsoilproperties(fieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,soilpropertiestablejson TEXT,jsonversion TEXT,CONSTRAINT fieldsoilproperties_pkey PRIMARY KEY (fieldid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }

    /// <summary>
    /// Tell the device to download all of this type of data
    /// </summary>
    public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
    {
        TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
        tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
        tdr.ObjectType = "fieldsoilproperty";
        // The queue sequence is fixed at "0" rather than passed in.
        tdr.QueueSeq = "0";
        tdr.Errors = false;
        tdr.Save();
    }
}
