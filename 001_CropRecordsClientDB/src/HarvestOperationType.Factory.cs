/*
 * Applies a received harvest operation type revision. The outer singleton factory hands each call
 * to the version-1 factory's queued overload. Both version-1 overloads deserialize the payload,
 * copy description, sort order and obsolete flag only when the revision is not deleted, and take
 * the deleted flag from the revision. Unlike the field work order harvest factory there is no
 * try/catch, so exceptions reach the caller, and the returned ProcessRevisionResult is created but
 * none of its fields are set here.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("harvestoperationtype")]
  [SRDISingleton]
  internal class Obj_HarvestOperationType_Factory : IObj_Factory
  {
    Obj_HarvestOperationType_V1_Factory _obj_HarvestOperationType_V1_Factory;
    public Obj_HarvestOperationType_Factory(Obj_HarvestOperationType_V1_Factory obj_HarvestOperationType_V1_Factory)
		{
      _obj_HarvestOperationType_V1_Factory = obj_HarvestOperationType_V1_Factory;
    }


    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      return _obj_HarvestOperationType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }


  }

  
  [SRDISingleton]
  internal class Obj_HarvestOperationType_V1_Factory
	{


    /// <summary>
    /// Immediate path: the constructor loads any stored row, so on a deleted revision the stored
    /// description, sort order and obsolete flag stay as loaded and only Deleted changes.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{


			ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

      var obj = JsonConvert.DeserializeObject<Obj_HarvestOperationType_V1>(revision.ObjectData);

      HarvestOperationType harvestOperationType = new HarvestOperationType(revision.DBInfo, obj.HarvestOperationTypeID);
      // Reassigned because a failed Load clears the ID to Guid.Empty, and Save would then make a
      // new GUID.
      harvestOperationType.HarvestOperationTypeID = obj.HarvestOperationTypeID;

      if (revision.Deleted == false)
      {

        harvestOperationType.Description = obj.Description;
        long SortOrder = 0;
        // SortOrder travels as a string; "12" gives 12, while null or "abc" fails TryParse, which
        // sets the value to 0.
        long.TryParse(obj.SortOrder, out SortOrder);
        harvestOperationType.SortOrder = SortOrder;
        harvestOperationType.SortOrder = SortOrder;
        harvestOperationType.Obsolete = obj.Obsolete;
    
      }
      harvestOperationType.Deleted = revision.Deleted;


      Revision databaseRevision = revision.ToDatabaseRevision(obj.HarvestOperationTypeID, harvestOperationType);
      harvestOperationType.Save(databaseRevision);
      return processRevisionResult;
			
    }

   


    /// <summary>
    /// Queued path: a fresh fast-update object is used, so on a deleted revision it keeps its
    /// defaults (empty description, not obsolete, SortOrder of the current UTC ticks), and INSERT
    /// OR REPLACE writes those over the stored values.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

      var obj = JsonConvert.DeserializeObject<Obj_HarvestOperationType_V1>(revision.ObjectData);

      HarvestOperationType_FastUpdate harvestOperationType = new HarvestOperationType_FastUpdate();
      harvestOperationType.HarvestOperationTypeID = obj.HarvestOperationTypeID;

      if (revision.Deleted == false)
      {

        harvestOperationType.Description = obj.Description;
        long SortOrder = 0;
        long.TryParse(obj.SortOrder, out SortOrder);
        harvestOperationType.SortOrder = SortOrder;
        harvestOperationType.SortOrder = SortOrder;
        harvestOperationType.Obsolete = obj.Obsolete;
    
      }
      harvestOperationType.Deleted = revision.Deleted;


      Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(obj.HarvestOperationTypeID, harvestOperationType.TableName);
      // Added row first, then revision; any exception above escapes before these lines, leaving
      // the list unchanged.
      FastUpdates.Add(harvestOperationType);
      FastUpdates.Add(revision_FastUpdate);
      return processRevisionResult;
    }
  }
}
