/*
 * Receives incoming fertilizer limit revisions and hands each one to the version 1 factory given
 * to the constructor, passing the fast-update list by reference. That factory does all of the
 * processing and returns the result.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsClientDB;
using NLog;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Received("companyfertilizerlimit")]
  [SRDISingleton]
  class Obj_CompanyFertilizerLimits_Factory : IObj_Factory
  {
    private Obj_CompanyFertilizerLimits_V1_Factory ark;

    public Obj_CompanyFertilizerLimits_Factory(Obj_CompanyFertilizerLimits_V1_Factory obj_CompanyFertilizerLimits_V1_Factory)
    {
      ark = obj_CompanyFertilizerLimits_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      return ark.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
  }
}
