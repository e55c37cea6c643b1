/*
 * Applies an incoming version 1 fertilizing unit config revision, deserialized from its JSON
 * ObjectData. The first ProcessRevision builds a FertilizingUnitConfig for the payload's ID and
 * overwrites every field. It takes Deleted from the revision and saves through Save with a
 * database revision built from the incoming one. The second copies the same fields into a
 * FertilizingUnitConfig_FastUpdate and appends it and its fast revision to the caller's list
 * instead of writing. Both return a new ProcessRevisionResult that is not otherwise filled in
 * here.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton()]
    internal class Obj_FertilizingUnitConfig_V1_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            // Nothing here catches a deserialization failure, so it reaches the caller.
            Obj_FertilizingUnitConfig_V1 o = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizingUnitConfig_V1>(revision.ObjectData);

            FertilizingUnitConfig fertilizingunitconfig = new FertilizingUnitConfig(revision.DBInfo, o.FertilizingUnitConfigID);
            fertilizingunitconfig.FertilizingUnitConfigID = o.FertilizingUnitConfigID;
            fertilizingunitconfig.FertilizingUnitID = o.FertilizingUnitID;
            fertilizingunitconfig.Tank1FertilizerID = o.Tank1FertilizerID;
            fertilizingunitconfig.Tank1BlendID = o.Tank1BlendID;
            fertilizingunitconfig.Tank1Product = o.Tank1Product;
            fertilizingunitconfig.Tank1ProductPct = o.Tank1ProductPct;
            fertilizingunitconfig.Tank1Min = o.Tank1Min;
            fertilizingunitconfig.Tank1Max = o.Tank1Max;
            fertilizingunitconfig.Tank2FertilizerID = o.Tank2FertilizerID;
            fertilizingunitconfig.Tank2BlendID = o.Tank2BlendID;
            fertilizingunitconfig.Tank2Product = o.Tank2Product;
            fertilizingunitconfig.Tank2ProductPct = o.Tank2ProductPct;
            fertilizingunitconfig.Tank2Min = o.Tank2Min;
            fertilizingunitconfig.Tank2Max = o.Tank2Max;
            fertilizingunitconfig.Description = o.Description;
            // Deleted comes from the revision, not from the payload.
            fertilizingunitconfig.Deleted = revision.Deleted;
            // Builds the database revision from the incoming one, for this config ID and object,
            // and hands it to Save.
            var rev = revision.ToDatabaseRevision(o.FertilizingUnitConfigID, fertilizingunitconfig);
            fertilizingunitconfig.Save(rev);

            return processRevisionResult;
        }

        /// <summary>
        /// Writes nothing itself; the row and then its revision are added to FastUpdates, in that
        /// order, for the caller to write later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_FertilizingUnitConfig_V1 o = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizingUnitConfig_V1>(revision.ObjectData);

            FertilizingUnitConfig_FastUpdate fertilizingunitconfig = new FertilizingUnitConfig_FastUpdate();
            fertilizingunitconfig.FertilizingUnitConfigID = o.FertilizingUnitConfigID;
            fertilizingunitconfig.FertilizingUnitID = o.FertilizingUnitID;
            fertilizingunitconfig.Tank1FertilizerID = o.Tank1FertilizerID;
            fertilizingunitconfig.Tank1BlendID = o.Tank1BlendID;
            fertilizingunitconfig.Tank1Product = o.Tank1Product;
            fertilizingunitconfig.Tank1ProductPct = o.Tank1ProductPct;
            fertilizingunitconfig.Tank1Min = o.Tank1Min;
            fertilizingunitconfig.Tank1Max = o.Tank1Max;
            fertilizingunitconfig.Tank2FertilizerID = o.Tank2FertilizerID;
            fertilizingunitconfig.Tank2BlendID = o.Tank2BlendID;
            fertilizingunitconfig.Tank2Product = o.Tank2Product;
            fertilizingunitconfig.Tank2ProductPct = o.Tank2ProductPct;
            fertilizingunitconfig.Tank2Min = o.Tank2Min;
            fertilizingunitconfig.Tank2Max = o.Tank2Max;
            fertilizingunitconfig.Description = o.Description;
            fertilizingunitconfig.Deleted = revision.Deleted;
            // The fast revision takes the row's ID and table name rather than the object itself.
            var rev = revision.ToDatabaseRevisionFast(o.FertilizingUnitConfigID , fertilizingunitconfig.TableName);
            FastUpdates.Add(fertilizingunitconfig);
            FastUpdates.Add(rev);
            return processRevisionResult;
        }
    }
}
