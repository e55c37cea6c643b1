/*
 * Turns a version-4 crop sync revision into a crop row and a revision record in the local SQLite
 * store. Both overloads read the revision's JSON payload as Obj_Crop_V4 and copy its fields onto a
 * Crop_FastUpdate. The first overload writes the crop row and then the revision record through the
 * caller's open connection. The second only appends those same two objects to the caller's batch
 * list for a later write.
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
    class Obj_Crop_V4_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Crop_V4>(revision.ObjectData);


            Crop_FastUpdate crop = new Crop_FastUpdate();




            crop.CropID = obj.CropID;
            crop.CropName = obj.CropName;
            crop.PlantGroup = obj.PlantGroup;
            crop.CropGroup = obj.CropGroup;
            crop.Obsolete = obj.Obsolete;
            // Deleted comes from the revision itself, not from the payload, so the row's flag
            // follows whether this revision is a delete.
            crop.Deleted = revision.Deleted;
            crop.Country = obj.Country;
            crop.PlantStands = obj.PlantStands;
            crop.VRShortName = obj.VRShortName;




            crop.FastInsert(connection);



            // The revision record is keyed by the crop ID and the crop row's table name, which
            // ties it to the row written just above.
            var rev = revision.ToDatabaseRevisionFast(obj.CropID, crop.TableName);

            rev.FastInsert(connection);




            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Crop_V4>(revision.ObjectData);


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




            var rev = revision.ToDatabaseRevisionFast(obj.CropID, crop.TableName);


            // The crop row is queued before its revision record, the same order the direct
            // overload writes them.
            FastUpdates.Add(crop);
            FastUpdates.Add(rev);




            return processRevisionResult;
        }

    }
}
