/*
 * Turns a version-5 crop sync revision into a crop row and a revision record in the local SQLite
 * store. The mapping is the version-4 one plus two variable-rate fields. The first overload writes
 * the row and then its revision record through the caller's open connection. The second appends
 * both objects, in the same order, to the caller's batch list for a later write.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_Crop_V5_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Crop_V5>(revision.ObjectData);


            Crop_FastUpdate crop = new Crop_FastUpdate();




            crop.CropID = obj.CropID;
            crop.CropName = obj.CropName;
            crop.PlantGroup = obj.PlantGroup;
            crop.CropGroup = obj.CropGroup;
            crop.Obsolete = obj.Obsolete;
            // The deleted flag is taken from the revision, not the JSON payload, so a delete
            // revision marks the row as deleted.
            crop.Deleted = revision.Deleted;
            crop.Country = obj.Country;
            crop.PlantStands = obj.PlantStands;
            crop.VRShortName = obj.VRShortName;
            // These two fields are the only mapping difference from the version-4 factory, which
            // does not set them.
            crop.VRFertLimitGroup = obj.VRFertLimitGroup;
            crop.VRPrescFileShortName = obj.VRPrescFileShortName;



            crop.FastInsert(connection);



            // The revision record is built from the crop ID and the crop row's table name, linking
            // it to the row written just above.
            var rev = revision.ToDatabaseRevisionFast(obj.CropID, crop.TableName);

            rev.FastInsert(connection);




            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Crop_V5>(revision.ObjectData);


            Crop_FastUpdate crop = new Crop_FastUpdate();


            crop.CropID = obj.CropID;
            crop.CropName = obj.CropName;
            crop.PlantGroup = obj.PlantGroup;
            crop.CropGroup = obj.CropGroup;
            crop.Obsolete = obj.Obsolete;
            crop.Deleted = revision.Deleted;
            crop.Country = obj.Country;
            crop.PlantStands = obj.PlantStands;
            crop.VRShortName = obj.VRShortName;
            crop.VRFertLimitGroup = obj.VRFertLimitGroup;
            crop.VRPrescFileShortName = obj.VRPrescFileShortName;



            var rev = revision.ToDatabaseRevisionFast(obj.CropID, crop.TableName);


            // The row is queued ahead of its revision record, matching the write order of the
            // connection overload.
            FastUpdates.Add(crop);
            FastUpdates.Add(rev);




            return processRevisionResult;
        }

    }
}
