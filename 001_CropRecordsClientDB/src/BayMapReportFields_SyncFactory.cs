/*
 * Applies received baymapreportfield revisions during sync. The registered factory forwards each
 * revision to the version-1 factory's queued path. That path deserializes the JSON, builds a
 * BayMapReportFields_FastUpdate and a revision record, and appends both to FastUpdates for a later
 * batch write. The two-argument overload instead saves a BayMapReportField at once. Neither path
 * catches exceptions, and the result is returned without any of its fields being set.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB;
[Attribute_SyncObjectName_Received("baymapreportfield")]
[SRDISingleton]
class Obj_BayMapReportFields_Factory : IObj_Factory
{
    Obj_BayMapReportFields_V1_Factory _obj_BayMapReportFields_V1_Factory;
    public Obj_BayMapReportFields_Factory(Obj_BayMapReportFields_V1_Factory obj_BayMapReportFields_V1_Factory)
    {
        _obj_BayMapReportFields_V1_Factory = obj_BayMapReportFields_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return _obj_BayMapReportFields_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}

[SRDISingleton]
class Obj_BayMapReportFields_V1_Factory
{
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult result = new ProcessRevisionResult();

        Obj_BayMapReportFields_V1 obj = JsonConvert.DeserializeObject<Obj_BayMapReportFields_V1>(revision.ObjectData);
        // The constructor loads any existing row. The ID is set again afterwards because a missing
        // row clears it to Guid.Empty.
        BayMapReportField baymapreportfield = new BayMapReportField(revision.DBInfo, obj.BayMapReportFieldID);
        baymapreportfield.BayMapReportFieldID = obj.BayMapReportFieldID;
        baymapreportfield.BayMapReportID = obj.BayMapReportID;
        baymapreportfield.BayMapID = obj.BayMapID;
        // Deleted is taken from the revision, because a deleted row's JSON carries only its ID.
        baymapreportfield.Deleted = revision.Deleted;
        Revision dbrevision = revision.ToDatabaseRevision(obj.BayMapReportFieldID, baymapreportfield);
        // Save with a revision goes through SaveObject(false), so no second revision is created.
        baymapreportfield.Save(dbrevision);
        return result;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult result = new ProcessRevisionResult();

        Obj_BayMapReportFields_V1 obj = JsonConvert.DeserializeObject<Obj_BayMapReportFields_V1>(revision.ObjectData);

         BayMapReportFields_FastUpdate baymapreportfield_FastUpdate = new BayMapReportFields_FastUpdate();
        baymapreportfield_FastUpdate.BayMapReportFieldID = obj.BayMapReportFieldID;
        baymapreportfield_FastUpdate.BayMapReportID = obj.BayMapReportID;
        baymapreportfield_FastUpdate.BayMapID = obj.BayMapID;
        baymapreportfield_FastUpdate.Deleted = revision.Deleted;
        
        // The revision record is keyed by the row ID and this row's table name.
        Revision_FastUpdate dbrevision_fast = revision.ToDatabaseRevisionFast(obj.BayMapReportFieldID, baymapreportfield_FastUpdate.TableName);

        // The row and its revision are appended as a pair; nothing is written to the database
        // here.
        FastUpdates.Add(baymapreportfield_FastUpdate);

        FastUpdates.Add(dbrevision_fast);

        return result;
    }
}
