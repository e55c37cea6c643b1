/*
 * Applies a received version 1 air cart revision, deserialized from the revision's JSON, in one of
 * two ways. The first overload loads the existing row, overwrites every field from the JSON and
 * the revision's deleted flag, and saves it at once. The second writes nothing and instead appends
 * an AirCarts_FastUpdate row and its revision record to the caller's list for a later batched
 * write. Both return a ProcessRevisionResult just as constructed.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_AirCarts_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            Obj_AirCarts_V1 obj = JsonConvert.DeserializeObject< Obj_AirCarts_V1>(revision.ObjectData);
            AirCart aircart = new AirCart(revision.DBInfo, obj.AirCartID);
            // If no row existed, Load has reset the ID to Guid.Empty, so it is restored here;
            // otherwise SaveObject would generate a new Guid and insert the row under a different
            // ID.
            aircart.AirCartID = obj.AirCartID;
            aircart.Manufacturer = obj.Manufacturer;
            aircart.Model = obj.Model;
            aircart.MachineControllerTypeID = obj.MachineControllerTypeID;
            aircart.Description = obj.Description;

            aircart.AirCartTemplateID = obj.AirCartTemplateID;
            aircart.EquipmentID = obj.EquipmentID;
            aircart.FilePrefix = obj.FilePrefix;
            aircart.Deleted = revision.Deleted;


            Revision rev = revision.ToDatabaseRevision(obj.AirCartID, aircart);


            // Save(Revision) skips NewRevision, so no further revision is created here;
            // SaveObject's existence check then chooses update or insert.
            aircart.Save(rev);

            return prr;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            Obj_AirCarts_V1 obj = JsonConvert.DeserializeObject<Obj_AirCarts_V1>(revision.ObjectData);
            AirCarts_FastUpdate crd = new AirCarts_FastUpdate();
            crd.AirCartID = obj.AirCartID;
            crd.Manufacturer = obj.Manufacturer;
            crd.Model = obj.Model;
            crd.MachineControllerTypeID = obj.MachineControllerTypeID;
            crd.Description = obj.Description;

            crd.AirCartTemplateID = obj.AirCartTemplateID;
            crd.EquipmentID = obj.EquipmentID;
            crd.FilePrefix = obj.FilePrefix;
            crd.Deleted = revision.Deleted;

            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.AirCartID, crd.TableName);

            // The row is appended before its revision.
            FastUpdates.Add(crd);

            FastUpdates.Add(rev);

            return prr;
        }

    }
}
