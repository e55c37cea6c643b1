using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
  /// <summary>
  /// Marks this class as the builder of outgoing sync objects for revisions recorded under this
  /// plural name.
  /// </summary>
  [Attribute_SyncObjectName_Revision("farmseedingrates")]

  public class FarmSeedingRate_Sync : IObj_Sync
  {
    // Default Constructor
    public FarmSeedingRate_Sync() : base()
    {
      ObjectName = "farmseedingrate";
      ObjectNamePlural = "farmseedingrates";
      LatestVersion = 1;
    }


    protected override object GetSyncObject(Revision revision)
    {
      // Load the FarmSeedingRate for the revision's row and build its sync object
      FarmSeedingRate transRow = new FarmSeedingRate(revision.DBInfo, revision.RowID);
      // Reassigned because a failed load clears the ID; the sync message still needs the
      // revision's row ID.
      transRow.FarmSeedingRateID = revision.RowID; // This doesin't hurt

      return ToSyncObject(transRow, revision);


    }

    /// <summary>
    /// A deleted row or deleted revision sends only the ID. Any exception gives null instead of
    /// throwing.
    /// </summary>
    public object ToSyncObject(FarmSeedingRate farmseedingrate, Revision revision)
    {
      object rtn = null;


      try
      {
        var transrow = new Obj_FarmSeedingRates_V1();
        transrow.FarmSeedingRateID = farmseedingrate.FarmSeedingRateID;

        if (!farmseedingrate.Deleted && !revision.Deleted)
        {
          transrow.Category = farmseedingrate.Category;
          transrow.FarmID = farmseedingrate.FarmID;
          transrow.System = farmseedingrate.System;
          transrow.Rate = farmseedingrate.Rate;
          transrow.RateUnit = farmseedingrate.RateUnit;
        }

        rtn = transrow;
      }
      catch
      {
      }

      return rtn;
    }


  }

  #region REGION:: Sync Factories ---------------------------------------------------------------

  // (!) SRDI here refers to this project's ScrutorInterop DI container
  [CropRecordsPCL.SRDISingleton]
  [Attribute_SyncObjectName_Received("farmseedingrate")]
  class Obj_FarmSeedingRates_Factory : IObj_Factory
  {
    /// <summary>
    /// V1 is the only version, so all received revisions go to it.
    /// </summary>
    private Obj_FarmSeedingRates_V1_Factory mV1Factory;

    // SRDI will create any SRDI objects dependency in this constructor as a parameter,
    // such as Obj_FarmSeedingRates_V1_Factory here:
    public Obj_FarmSeedingRates_Factory(Obj_FarmSeedingRates_V1_Factory obj_FarmSeedingRates_V1_Factory)
    {
      mV1Factory = obj_FarmSeedingRates_V1_Factory;
    }

    /// <summary>
    /// Routes through the bulk path; nothing is written until the queued FastUpdates are run.
    /// </summary>
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      // Process the revision by calling the V1 factory
      return mV1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
  }


  // Note: No Marker Attributes for V1 Factory SRDI is not using them here.

  // (!) SRDI here refers to this project's ScrutorInterop DI container
  [CropRecordsPCL.SRDISingleton]
  class Obj_FarmSeedingRates_V1_Factory
  {

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
      var result = new ProcessRevisionResult();

      Obj_FarmSeedingRates_V1 obj = JsonConvert.DeserializeObject<Obj_FarmSeedingRates_V1>(revision.ObjectData);

      // Loads an existing row so Save picks UPDATE; an unknown ID leads to INSERT.
      var transrow = new FarmSeedingRate(revision.DBInfo, obj.FarmSeedingRateID);


      // All attributes 
      transrow.FarmSeedingRateID = obj.FarmSeedingRateID;
      transrow.FarmID = obj.FarmID;
      transrow.Category = obj.Category;
      transrow.System = obj.System;
      transrow.Rate = obj.Rate;
      transrow.RateUnit = obj.RateUnit;
      // Deleted comes from the revision, since deleted payloads hold only the ID.
      transrow.Deleted = revision.Deleted;


      // This will save it, regardless if it is a new row or an updated row,
      // Finally, save and we're done.
      Revision rev = revision.ToDatabaseRevision(obj.FarmSeedingRateID, transrow);
      // Applied without a new revision, so received changes are not sent back out.
      transrow.Save(rev);



      return result;

    }

    // Bulk-Load Version of above --
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      var result = new ProcessRevisionResult();

      Obj_FarmSeedingRates_V1 obj = JsonConvert.DeserializeObject<Obj_FarmSeedingRates_V1>(revision.ObjectData);

      var transrow = new FarmSeedingRates_FastUpdate();


      // All attributes 
      transrow.FarmSeedingRateID = obj.FarmSeedingRateID;
      transrow.FarmID = obj.FarmID;
      transrow.Category = obj.Category;
      transrow.System = obj.System;
      transrow.Rate = obj.Rate;
      transrow.RateUnit = obj.RateUnit;
      transrow.Deleted = revision.Deleted;


      // Queue the row and its revision for the bulk load
      Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.FarmSeedingRateID, transrow.TableName);

      // Row then revision, queued together for one bulk write.
      FastUpdates.Add(transrow);
      FastUpdates.Add(rev);



      return result;
    }

    #endregion REGION:: Sync Factories ---------------------------------------------------------------

  }
}
