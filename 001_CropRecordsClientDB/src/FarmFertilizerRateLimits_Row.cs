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
  [Attribute_SyncObjectName_Revision("farmfertilizerratelimits")]

  public class FarmFertilizerRateLimit_Sync : IObj_Sync
  {
    // Default Constructor
    public FarmFertilizerRateLimit_Sync() : base()
    {
      // Singular and plural names must match the attribute strings, or revisions will not be
      // routed here.
      ObjectName = "farmfertilizerratelimit";
      ObjectNamePlural = "farmfertilizerratelimits";
      LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
      // Load the FarmFertilizerRateLimit for the revision's row and build its sync object
      FarmFertilizerRateLimit transRow = new FarmFertilizerRateLimit(revision.DBInfo, revision.RowID);
      // Reassigned because a failed load clears the ID to empty; the sync object must still carry
      // the revision's row ID.
      transRow.FarmFertilizerRateLimitID = revision.RowID; // This doesin't hurt

      return ToSyncObject(transRow, revision);


    }

    /// <summary>
    /// Builds the V1 sync object. A deleted row or deleted revision sends only the ID, so receivers
    /// see a bare delete. Returns null if building throws.
    /// </summary>
    public object ToSyncObject(FarmFertilizerRateLimit farmseedingrate, Revision revision)
    {
      object rtn = null;


      try
      {
        var transrow = new Obj_FarmFertilizerRateLimits_V1();
        transrow.FarmFertilizerRateLimitID = farmseedingrate.FarmFertilizerRateLimitID;

        // Either flag set means delete: every other field is left at its default.
        if (!farmseedingrate.Deleted && !revision.Deleted)
        {
          transrow.Category = farmseedingrate.Category;
          transrow.FarmID = farmseedingrate.FarmID;
          transrow.FertilizerID = farmseedingrate.FertilizerID;
          transrow.BlendID = farmseedingrate.BlendID;
          transrow.Product = farmseedingrate.Product;
          transrow.Aggressiveness = farmseedingrate.Aggressiveness;
          transrow.SoilMoistureRating = farmseedingrate.SoilMoistureRating;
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
  [Attribute_SyncObjectName_Received("farmfertilizerratelimit")]
  class Obj_FarmFertilizerRateLimits_Factory : IObj_Factory
  {
    /// <summary>
    /// Only one version exists, so every received revision goes to the V1 factory.
    /// </summary>
    private Obj_FarmFertilizerRateLimits_V1_Factory mV1Factory;

    // SRDI will create any SRDI objects dependency in this constructor as a parameter,
    // such as Obj_FarmFertilizerRateLimits_V1_Factory here:
    public Obj_FarmFertilizerRateLimits_Factory(Obj_FarmFertilizerRateLimits_V1_Factory obj_FarmFertilizerRateLimits_V1_Factory)
    {
      mV1Factory = obj_FarmFertilizerRateLimits_V1_Factory;
    }

    /// <summary>
    /// Always the bulk path: rows are queued into FastUpdates, not saved one by one.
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
  class Obj_FarmFertilizerRateLimits_V1_Factory
  {
    /// <summary>
    /// Applies one revision right away: loads any existing row, overwrites every field and saves
    /// without adding a new local revision.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
      var result = new ProcessRevisionResult();

      Obj_FarmFertilizerRateLimits_V1 obj = JsonConvert.DeserializeObject<Obj_FarmFertilizerRateLimits_V1>(revision.ObjectData);

      // Loading first makes Save pick UPDATE for a known ID and INSERT for a new one.
      var transrow = new FarmFertilizerRateLimit(revision.DBInfo, obj.FarmFertilizerRateLimitID);


      // All attributes 
      transrow.FarmFertilizerRateLimitID = obj.FarmFertilizerRateLimitID;
      transrow.FarmID = obj.FarmID;
      transrow.FertilizerID = obj.FertilizerID;
      transrow.BlendID = obj.BlendID;
      transrow.Category = obj.Category;
      transrow.Product = obj.Product;
      transrow.Aggressiveness = obj.Aggressiveness;
      transrow.SoilMoistureRating = obj.SoilMoistureRating;
      // Deleted comes from the revision, not the payload, since a deleted payload carries only the
      // ID.
      transrow.Deleted = revision.Deleted;


      // This will save it, regardless if it is a new row or an updated row,
      // Finally, save and we're done.
      Revision rev = revision.ToDatabaseRevision(obj.FarmFertilizerRateLimitID, transrow);
      // Save(rev) saves without a new revision, so applying a received change does not echo it
      // back as a local change.
      transrow.Save(rev);



      return result;

    }

    // Bulk-Load Version of above --
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      var result = new ProcessRevisionResult();

      Obj_FarmFertilizerRateLimits_V1 obj = JsonConvert.DeserializeObject<Obj_FarmFertilizerRateLimits_V1>(revision.ObjectData);

      // Nothing is read from the database here; the bulk insert replaces any row with the same ID.
      var transrow = new FarmFertilizerRateLimits_FastUpdate();


      // All attributes 
      transrow.FarmFertilizerRateLimitID = obj.FarmFertilizerRateLimitID;
      transrow.FarmID = obj.FarmID;
      transrow.FertilizerID = obj.FertilizerID;
      transrow.BlendID = obj.BlendID;
      transrow.Category = obj.Category;
      transrow.Product = obj.Product;
      transrow.Aggressiveness = obj.Aggressiveness;
      transrow.SoilMoistureRating = obj.SoilMoistureRating;
      transrow.Deleted = revision.Deleted;


      // Queue the row and its revision for the bulk load
      Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.FarmFertilizerRateLimitID, transrow.TableName);

      // The row is added before its revision; both go into the same list, so they are written in
      // one batch.
      FastUpdates.Add(transrow);
      FastUpdates.Add(rev);



      return result;
    }

    #endregion REGION:: Sync Factories ---------------------------------------------------------------

  }
}
