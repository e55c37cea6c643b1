/*
 * Turns a received version-1 air drill config revision into local data in one of two ways. The
 * two-argument overload deserializes the JSON payload, loads any existing row, overwrites its
 * fields and saves it without adding a new revision. The overload with FastUpdates writes nothing.
 * Instead it appends a fast-update row and its revision record to the list for a later batch
 * write.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;

using Newtonsoft.Json;

using System.Collections.Generic;

namespace CropRecordsClientDB;
[SRDISingleton]
internal class Obj_AirDrillConfig_V1_Factory
{
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult result = new ProcessRevisionResult();

        var Data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_AirDrillConfig_V1>(revision.ObjectData);

        // Loading first lets any stored values be read before the payload overwrites every field.
        AirDrillConfig airdrillconfig = new AirDrillConfig(revision.DBInfo, Data.AirDrillConfigID);
        airdrillconfig.AirDrillConfigID = Data.AirDrillConfigID;
        airdrillconfig.AirDrillID = Data.AirDrillID;
        airdrillconfig.OpenerType = Data.OpenerType;
        airdrillconfig.OpenerWidth = Data.OpenerWidth;
        airdrillconfig.OpenerWidthUnit = Data.OpenerWidthUnit;
        airdrillconfig.FertPlacement = Data.FertPlacement;
        airdrillconfig.Description = Data.Description;
        airdrillconfig.Packer = Data.Packer;
        // The deleted state comes from the revision rather than the payload.
        airdrillconfig.Deleted = revision.Deleted;

        Revision DatabaseRevision = revision.ToDatabaseRevision(Data.AirDrillConfigID, airdrillconfig);

        // Uses the overload that adds no revision, because the received revision is already turned
        // into DatabaseRevision.
        airdrillconfig.Save(DatabaseRevision);

        return result;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult result = new ProcessRevisionResult();

        CropRecordsPCL.Sync.Obj_AirDrillConfig_V1 Data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_AirDrillConfig_V1>(revision.ObjectData);

        AirDrillConfig_FastUpdate airdrill = new AirDrillConfig_FastUpdate();
        airdrill.AirDrillConfigID = Data.AirDrillConfigID;
        airdrill.AirDrillID = Data.AirDrillID;
        airdrill.OpenerType = Data.OpenerType;
        airdrill.OpenerWidth = Data.OpenerWidth;
        airdrill.OpenerWidthUnit = Data.OpenerWidthUnit;
        airdrill.FertPlacement = Data.FertPlacement;
        airdrill.Description = Data.Description;
        airdrill.Packer = Data.Packer;
        airdrill.Deleted = revision.Deleted;

        Revision_FastUpdate DatabaseRevision = revision.ToDatabaseRevisionFast(Data.AirDrillConfigID, airdrill.TableName);

        // The row is queued before its revision record, so the list holds them in that order.
        FastUpdates.Add(airdrill);
        FastUpdates.Add(DatabaseRevision);

        return result;
    }
}
