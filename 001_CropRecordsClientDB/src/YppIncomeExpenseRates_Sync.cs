/*
 * Turns a local yppincomeexpenserates revision into the version 1 sync object for the server.
 * GetSyncObject loads the rates row named by the revision and sets its ID to the revision's RowID;
 * ToSyncObject then copies the fields. When either the row or the revision is deleted, only the ID
 * is sent, and any exception while building yields null.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("yppincomeexpenserates")]
public class YppIncomeExpenseRates_Sync : IObj_Sync
{
    public YppIncomeExpenseRates_Sync()
    {
        // The singular name matches the object type used for table data requests in
        // YppIncomeExpenseRates_DB.
        this.ObjectName = "yppincomeexpenserate";
        this.ObjectNamePlural = "yppincomeexpenserates";
        LatestVersion = 1;
    }

    protected override object? GetSyncObject(Revision revision)
    {
        YppIncomeExpenseRates rates = new(revision.DBInfo, revision.RowID);
        // The ID is set from the revision, so the sync object names that row whatever the load
        // filled in.
        rates.YppIncomeExpenseRatesId = revision.RowID;
        return ToSyncObject(rates, revision);
    }

    public object? ToSyncObject(YppIncomeExpenseRates entity, Revision revision)
    {
        object? obj = null;
        try
        {
            Obj_YppIncomeExpenseRates_V1 syncObj = new()
            {
                YppIncomeExpenseRatesId = entity.YppIncomeExpenseRatesId
            };
            if (!entity.Deleted && !revision.Deleted)
            {
                syncObj.FarmId = entity.FarmId;
                syncObj.CropYear = entity.CropYear;
                syncObj.Description = entity.Description;
                syncObj.YppIncomeExpenseRatesJson = entity.YppIncomeExpenseRatesJson;
                syncObj.CreatedByUserId = entity.CreatedByUserId;
                syncObj.ModifiedByUserId = entity.ModifiedByUserId;
                syncObj.CreatedDate = entity.CreatedDate;
                syncObj.UpdatedDate = entity.UpdatedDate;
            }
            obj = syncObj;
        }
        catch
        {
        }
        return obj;
    }
}
