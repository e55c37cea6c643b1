/*
 * Appends the CREATE statement for fieldsoilsamplinghistories and queues a re-download request for
 * the "fieldsoilsamplinghistory" type after calling for removal of earlier requests of that type
 * for the same device.
 */
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database;

namespace CropRecordsClientDB.Models;

public class FieldSoilSamplingHistory_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // pointnumber defaults to -1, not 0; label is the one column declared NULL explicitly; and
        // datecreatedticks is an INTEGER defaulting to 0.
        ChangesToMake.Add("CREATE TABLE fieldsoilsamplinghistories(fieldsoilsamplinghistoryid GUID NOT NULL,fieldid GUID NOT NULL,pointnumber INTEGER DEFAULT -1,lat REAL DEFAULT 0.0,lon REAL DEFAULT 0.0,sampled INTEGER DEFAULT 0,datecreatedticks INTEGER DEFAULT 0,label TEXT NULL,contactid GUID NOT NULL,deleted INTEGER DEFAULT 0,CONSTRAINT fieldsoilsamplinghistories_pkey PRIMARY KEY (fieldsoilsamplinghistoryid));");
    }

    public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
    {
        // The type string and device id passed here must match those set on the new request below,
        // or the delete and the new request would target different sets.
        TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "fieldsoilsamplinghistory", clientDeviceUser.ClientDeviceID);
        TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
        tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
        tdr.ObjectType = "fieldsoilsamplinghistory";
        tdr.QueueSeq = "0";
        tdr.Errors = false;
        tdr.Save();
    }
}
