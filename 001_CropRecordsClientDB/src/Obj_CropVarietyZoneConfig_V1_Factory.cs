/*
 * Applies a received version 1 crop variety zone config revision in one of two ways. The
 * two-argument ProcessRevision loads the existing row, overlays the received fields and saves at
 * once without creating a new revision. The overload with FastUpdates builds a fast-update row and
 * its revision record and appends both for a later batched write. Neither sets anything on the
 * returned ProcessRevisionResult.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[SRDISingleton]
internal class Obj_CropVarietyZoneConfig_V1_Factory()
{
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser)
    {
        ProcessRevisionResult processRevisionResult = new();

        var tableData = JsonConvert.DeserializeObject<Obj_CropVarietyZoneConfig_V1>(revision.ObjectData);

        // Constructing with the ID loads the stored row first. On a deletion, the stored IDs and
        // Obsolete are therefore kept, and only Deleted changes.
        CropVarietyZoneConfig entity = new(revision.DBInfo, tableData.CropVarietyZoneConfigID);
        entity.CropVarietyZoneConfigID = tableData.CropVarietyZoneConfigID;

        if (revision.Deleted == false)
        {
            entity.ZoneConfigID = tableData.ZoneConfigID;
            entity.CropVarietyID = tableData.CropVarietyID;
            entity.Obsolete = tableData.Obsolete;
        }
        entity.Deleted = revision.Deleted;

        Revision databaseRevision = revision.ToDatabaseRevision(tableData.CropVarietyZoneConfigID, entity);
        entity.Save(databaseRevision);

        return processRevisionResult;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult processRevisionResult = new();

        var tableData = JsonConvert.DeserializeObject<Obj_CropVarietyZoneConfig_V1>(revision.ObjectData);

        CropVarietyZoneConfig_FastUpdate entityFU = new();
        entityFU.CropVarietyZoneConfigID = tableData.CropVarietyZoneConfigID;

        // For a deletion the fast row keeps Guid.Empty for both IDs and false for Obsolete, and
        // INSERT OR REPLACE writes those values along with deleted=1.
        if (revision.Deleted == false)
        {
            entityFU.ZoneConfigID = tableData.ZoneConfigID;
            entityFU.CropVarietyID = tableData.CropVarietyID;
            entityFU.Obsolete = tableData.Obsolete;
        }
        entityFU.Deleted = revision.Deleted;

        Revision_FastUpdate databaseRevisionFU = revision.ToDatabaseRevisionFast(tableData.CropVarietyZoneConfigID, entityFU.TableName);

        // The row is added before its revision record.
        FastUpdates.Add(entityFU);
        FastUpdates.Add(databaseRevisionFU);
        return processRevisionResult;
    }
}
