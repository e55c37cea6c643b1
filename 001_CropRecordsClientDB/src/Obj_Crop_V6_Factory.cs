/*
 * Turns a version-6 crop sync revision into a crop row and a revision record in the local SQLite
 * store. Its field mapping is the version-5 one plus PlantStandUnit. The first overload inserts
 * the row and then its revision record through the caller's open connection. The second appends
 * the two objects, row first, to the caller's batch list so a later step can write them together.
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
    class Obj_Crop_V6_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, System.Data.SQLite.SQLiteConnection connection)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Crop_V6>(revision.ObjectData);


            Crop_FastUpdate crop = new Crop_FastUpdate();




            crop.CropID = obj.CropID;
            crop.CropName = obj.CropName;
            crop.PlantGroup = obj.PlantGroup;
            crop.CropGroup = obj.CropGroup;
            crop.Obsolete = obj.Obsolete;
            // Deleted is read from the revision rather than the payload, so whether this revision
            // is a delete decides the row's flag.
            crop.Deleted = revision.Deleted;
            crop.Country = obj.Country;
            crop.PlantStands = obj.PlantStands;
            // PlantStandUnit is what version 6 adds over the version-5 mapping; every other
            // assignment matches it.
            crop.PlantStandUnit = obj.PlantStandUnit;
            crop.VRShortName = obj.VRShortName;
            crop.VRFertLimitGroup = obj.VRFertLimitGroup;
            crop.VRPrescFileShortName = obj.VRPrescFileShortName;



            crop.FastInsert(connection);



            // The revision record is keyed by the crop ID and the row's table name, so it points
            // at the crop row just written.
            var rev = revision.ToDatabaseRevisionFast(obj.CropID, crop.TableName);

            rev.FastInsert(connection);




            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Crop_V6>(revision.ObjectData);


            Crop_FastUpdate crop = new Crop_FastUpdate();


            crop.CropID = obj.CropID;
            crop.CropName = obj.CropName;
            crop.PlantGroup = obj.PlantGroup;
            crop.CropGroup = obj.CropGroup;
            crop.Obsolete = obj.Obsolete;
            crop.Deleted = revision.Deleted;
            crop.Country = obj.Country;
            crop.PlantStands = obj.PlantStands;
            crop.PlantStandUnit = obj.PlantStandUnit;
            crop.VRShortName = obj.VRShortName;
            crop.VRFertLimitGroup = obj.VRFertLimitGroup;
            crop.VRPrescFileShortName = obj.VRPrescFileShortName;

            var rev = revision.ToDatabaseRevisionFast(obj.CropID, crop.TableName);


            // Row first, then its revision record, as in the connection overload.
            FastUpdates.Add(crop);
            FastUpdates.Add(rev);




            return processRevisionResult;
        }

    }
}
