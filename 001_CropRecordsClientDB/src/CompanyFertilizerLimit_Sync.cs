/*
 * Turns a stored fertilizer limit into a version 1 sync payload for the revision that names it.
 * GetSyncObject loads the row by the revision's RowID and then restores the ID, since Load empties
 * it when no row is found. ToSyncObject then copies the columns.
 */
using CropRecordsPCL.Sync;


namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Revision("companyfertilizerlimits")]
  public class CompanyFertilizerLimit_Sync : IObj_Sync
  {
    public CompanyFertilizerLimit_Sync()
    {
      ObjectName = "companyfertilizerlimit";
      ObjectNamePlural = "companyfertilizerlimits";
      LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
      var companyfertilizerlimit = new CompanyFertilizerLimit(revision.DBInfo, revision.RowID);
      companyfertilizerlimit.CompanyFertilizerLimitID = revision.RowID;
      return ToSyncObject(companyfertilizerlimit, revision);
    }

    public static object ToSyncObject(CompanyFertilizerLimit farmseedingrate, Revision revision)
    {
      object ret = null;
      try
      {
        var data = new Obj_CompanyFertilizerLimits_V1();
        data.CompanyFertilizerLimitID = farmseedingrate.CompanyFertilizerLimitID;
        // For a deleted row or a deleted revision only the ID is sent, and the other payload
        // fields keep their defaults.
        if (!farmseedingrate.Deleted && !revision.Deleted)
        {
          data.BaseMaxRate = farmseedingrate.BaseMaxRate;
          data.CompanyID = farmseedingrate.CompanyID;
          data.Product = farmseedingrate.Product;
          data.BaseMaxRateUnit = farmseedingrate.BaseMaxRateUnit;
          data.FertilizerLimitTableJson = farmseedingrate.FertilizerLimitTableJson;
          data.FertilizerLimitTableJsonVersion = farmseedingrate.FertilizerLimitTableJsonVersion;
        }
        ret = data;
      }
      catch
      {
      }
      return ret;
    }
  }
}
