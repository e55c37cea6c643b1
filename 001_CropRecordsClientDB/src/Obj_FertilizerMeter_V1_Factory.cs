/*
 * Applies a received V1 fertilizer meter revision, parsed from its JSON ObjectData, in one of two
 * ways. The first overload loads the FertilizerMeter row, copies the incoming fields and the
 * revision's deleted flag over it, and saves it with a database revision made from the incoming
 * one. The second leaves the row untouched and appends a FertilizerMeter_FastUpdate and a fast
 * revision record to the caller's list for batched writing. Both return a new
 * ProcessRevisionResult with nothing set on it.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_FertilizerMeter_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();

            // Deserialize V1
            var obj = JsonConvert.DeserializeObject<Obj_FertilizerMeter_V1>(revision.ObjectData);

            // Create DB Item (pick up changes from object)
            var dbItem = new FertilizerMeter(revision.DBInfo, obj.FertilizerMeterID);

            // The ID is taken from the incoming object after loading, so the save targets that ID
            // whatever the load found.
            dbItem.FertilizerMeterID = obj.FertilizerMeterID;

            dbItem.Manufacturer = obj.Manufacturer;
            dbItem.Model = obj.Model;
            dbItem.MeterType = obj.MeterType;
            dbItem.MeterMin = obj.MeterMin;
            dbItem.MeterMax = obj.MeterMax;
            dbItem.Obsolete = obj.Obsolete;
            // Deletion comes from the revision, not from the JSON object.
            dbItem.Deleted = revision.Deleted;
            // The database revision is built before Save and passed to it.
            var regRev = revision.ToDatabaseRevision(obj.FertilizerMeterID, dbItem);
            dbItem.Save(regRev);

            return result;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            // Deserialize V1
            var obj = JsonConvert.DeserializeObject<Obj_FertilizerMeter_V1>(revision.ObjectData);

            // Create FAST UPDATE object (don't update actual record) that has changes from object
            var fuObj = new FertilizerMeter_FastUpdate();
            fuObj.FertilizerMeterID = obj.FertilizerMeterID;

            fuObj.Manufacturer = obj.Manufacturer;
            fuObj.Model = obj.Model;
            fuObj.MeterType = obj.MeterType;
            fuObj.MeterMin = obj.MeterMin;
            fuObj.MeterMax = obj.MeterMax;
            fuObj.Obsolete = obj.Obsolete;
            fuObj.Deleted = revision.Deleted;

            // Object to record the central revision for updates
            var fuRev = revision.ToDatabaseRevisionFast(obj.FertilizerMeterID, fuObj.TableName);

            // Add objects to the list of fast updates
            FastUpdates.Add(fuObj);
            // The row update goes into the list ahead of its revision record; the list belongs to
            // the caller and is passed by ref.
            FastUpdates.Add(fuRev);

            return result;
        }
    }
}
