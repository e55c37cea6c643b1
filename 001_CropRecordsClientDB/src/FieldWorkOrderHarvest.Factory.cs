/*
 * Turns a received field work order harvest revision, whose JSON payload is in
 * revision.ObjectData, into database work. The outer factory is registered as a singleton for the
 * received object name and hands each call to the version-1 factory, passing the caller's
 * FastUpdates list by reference. The version-1 factory deserializes the payload and either writes
 * the row at once through FieldWorkOrderHarvest with a database revision, or queues a row update
 * and a revision update for the caller to run later. Both overloads catch any exception and report
 * it in ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("fieldworkorderharvest")]
  [SRDISingleton]
  internal class Obj_FieldWorkOrderHarvest_Factory : IObj_Factory
  {
    Obj_FieldWorkOrderHarvest_V1_Factory _obj_FieldWorkOrderHarvest_V1_Factory;
    public Obj_FieldWorkOrderHarvest_Factory(Obj_FieldWorkOrderHarvest_V1_Factory obj_FieldWorkOrderHarvest_V1_Factory)
		{
      _obj_FieldWorkOrderHarvest_V1_Factory = obj_FieldWorkOrderHarvest_V1_Factory;
    }


    /// <summary>
    /// Always takes the queued overload, so revisions received here are added to FastUpdates rather
    /// than saved directly.
    /// </summary>
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      return _obj_FieldWorkOrderHarvest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
  }


  [SRDISingleton]
  internal class Obj_FieldWorkOrderHarvest_V1_Factory
	{
    private readonly ILogger<Obj_FieldWorkOrderHarvest_V1_Factory> _logger;

    public Obj_FieldWorkOrderHarvest_V1_Factory(ILogger<Obj_FieldWorkOrderHarvest_V1_Factory> logger)
    {
      _logger = logger;
    }

    


    /// <summary>
    /// Immediate path: builds the row from revision.DBInfo and the payload ID, overwrites every
    /// synced field from the payload, then saves it against a database revision built from the same
    /// ID and row.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{


			ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
      try
      {
        Obj_FieldWorkOrderHarvest_V1 obj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderHarvest_V1>(revision.ObjectData);

        FieldWorkOrderHarvest fieldworkorderharvest = new FieldWorkOrderHarvest(revision.DBInfo, obj.FieldWorkOrderHarvestID);
        
        fieldworkorderharvest.FieldWorkOrderID = obj.FieldWorkOrderID;
        fieldworkorderharvest.Description = obj.Description;
        fieldworkorderharvest.Notes = obj.Notes;
        fieldworkorderharvest.HarvestOperationType = obj.HarvestOperationType;
        fieldworkorderharvest.FieldWorkOrderHarvestID = obj.FieldWorkOrderHarvestID;
        // The deleted flag comes from the revision envelope, not from the payload.
        fieldworkorderharvest.Deleted = revision.Deleted;

        Revision databaseRevision = revision.ToDatabaseRevision(obj.FieldWorkOrderHarvestID, fieldworkorderharvest);
        fieldworkorderharvest.Save(databaseRevision);
        processRevisionResult.Success = true;
			}
      catch (Exception ex)
      {
        // The message carries the full exception text; this overload does not log it, unlike the
        // queued one.
        processRevisionResult.Success = false;
        processRevisionResult.ErrorMessage = "Obj_FieldWorkOrderHarvest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
      }
      return processRevisionResult;
    }

    

    /// <summary>
    /// Queued path: nothing is written to the database here, and a new fast-update object is filled
    /// from the payload instead of loading the stored row.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
      try
      {
        Obj_FieldWorkOrderHarvest_V1 obj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderHarvest_V1>(revision.ObjectData);

        FieldWorkOrderHarvest_FastUpdate fieldworkorderharvest = new FieldWorkOrderHarvest_FastUpdate();
        
        fieldworkorderharvest.FieldWorkOrderID = obj.FieldWorkOrderID;
        fieldworkorderharvest.Description = obj.Description;
        fieldworkorderharvest.Notes = obj.Notes;
        fieldworkorderharvest.HarvestOperationType = obj.HarvestOperationType;
        fieldworkorderharvest.FieldWorkOrderHarvestID = obj.FieldWorkOrderHarvestID;
        fieldworkorderharvest.Deleted = revision.Deleted;

        Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(obj.FieldWorkOrderHarvestID, fieldworkorderharvest.TableName);
        // The row goes in before its revision entry, and both Adds come after every step that can
        // throw, so a failure leaves FastUpdates unchanged.
        FastUpdates.Add(fieldworkorderharvest);
        FastUpdates.Add(revision_FastUpdate);
        processRevisionResult.Success = true;
      }
      catch (Exception ex)
      {
        processRevisionResult.Success = false;
        processRevisionResult.ErrorMessage = "Obj_FieldWorkOrderHarvest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        _logger.LogError(ex.ToString());
      }
      return processRevisionResult;
    }
  }
}
