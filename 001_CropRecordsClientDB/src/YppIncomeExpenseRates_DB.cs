/*
 * Supplies the schema and the re-download setup for the yppincomeexpenserates table. CreateTable
 * only appends its CREATE TABLE statement to the caller's list of changes. ReDownloadData replaces
 * the device's pending table data requests of type yppincomeexpenserate with one new request.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB;

public class YppIncomeExpenseRates_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        ChangesToMake.Add(@"CREATE TABLE yppincomeexpenserates(yppincomeexpenseratesid GUID NOT NULL,farmid GUID NOT NULL,cropyear INTEGER NOT NULL,description TEXT NOT NULL,yppincomeexpenseratesjson TEXT DEFAULT '',createdbyuserid GUID,modifiedbyuserid GUID,createddate INTEGER DEFAULT 0,updateddate INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT yppincomeexpenserates_pkey PRIMARY KEY (yppincomeexpenseratesid));");
    }

    public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
    {
        // Earlier requests of this type are removed first, so they are not left alongside the new
        // one.
        TableDataRequest_Manager.DeleteAllRequestsOfType(clientDeviceUser.LoginDBInfo, "yppincomeexpenserate", clientDeviceUser.ClientDeviceID);
        TableDataRequest yppIncomeExpenseRatesRequest = new(clientDeviceUser.LoginDBInfo)
        {
            ClientDeviceID = clientDeviceUser.ClientDeviceID,
            ObjectType = "yppincomeexpenserate",
            QueueSeq = "0",
            Errors = false
        };
        yppIncomeExpenseRatesRequest.Save();
    }
}
