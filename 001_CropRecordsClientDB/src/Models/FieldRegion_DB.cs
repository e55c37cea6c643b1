/*
 * Appends the SQL for the fieldregions table and its two indexes, and queues a re-download request
 * for the "fieldregion" type using a queue sequence from the caller.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;


namespace CropRecordsClientDB.Models;

public static class FieldRegion_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        ChangesToMake.Add("CREATE TABLE fieldregions(fieldregionid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,description TEXT COLLATE NOCASE,fieldregiontype TEXT,shape TEXT,shapeformat TEXT,obsolete INTEGER DEFAULT 0,CONSTRAINT fieldregions_pkey PRIMARY KEY (fieldregionid));");
        // The statements run in list order, so each index is created only after the table it
        // references exists.
        ChangesToMake.Add("CREATE INDEX fieldregions_primary_key ON fieldregions(fieldregionid);");
        // Indexing fieldid lets SQLite find one field's regions without scanning the whole table.
        ChangesToMake.Add("CREATE INDEX fieldregions_fieldid_key ON fieldregions(fieldid);");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }


    public static void Update1(List<string> ChangesToMake)
    {
    }

    /// <summary>
    /// The queue sequence is passed through unchanged, and nothing is stored until Save runs.
    /// </summary>
    public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
    {
        TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
        tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
        tdr.ObjectType = "fieldregion";
        tdr.QueueSeq = queueSeq;
        tdr.Errors = false;
        tdr.Save();
    }
}
