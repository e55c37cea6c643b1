/*
 * Applies incoming version-1 sync revisions for equipment-to-prescription links.
 * Obj_EquipmentVariableRatePrescription_Factory carries the received object name in its attribute
 * and always passes revisions to the fast-path ProcessRevision of the V1 factory. The V1 factory
 * deserializes the revision's JSON and then either loads, updates and saves the row at once, or
 * queues a row object and its revision in the caller's FastUpdates list. Both paths report failure
 * through ProcessRevisionResult rather than throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("equipmentvariablerateprescription")]
    [SRDISingleton]
    internal class Obj_EquipmentVariableRatePrescription_Factory : IObj_Factory
    {
        private Obj_EquipmentVariableRatePrescription_V1_Factory obj_EquipmentVariableRatePrescription_V1_Factory;

        public Obj_EquipmentVariableRatePrescription_Factory(Obj_EquipmentVariableRatePrescription_V1_Factory obj_EquipmentVariableRatePrescription_V1_Factory)
        {
            this.obj_EquipmentVariableRatePrescription_V1_Factory = obj_EquipmentVariableRatePrescription_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The same list is passed through, so the queued items end up in the caller's list.
            return obj_EquipmentVariableRatePrescription_V1_Factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }




    [SRDISingleton]
    internal class Obj_EquipmentVariableRatePrescription_V1_Factory
    {
        private readonly ILogger<Obj_EquipmentVariableRatePrescription_V1_Factory> logger;

        public Obj_EquipmentVariableRatePrescription_V1_Factory(ILogger<Obj_EquipmentVariableRatePrescription_V1_Factory> logger)
        {
            this.logger = logger;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_EquipmentVariableRatePrescription_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_EquipmentVariableRatePrescription_V1>(revision.ObjectData);

                // Loading first means a deleted revision keeps the controller and prescription IDs
                // already stored, since those are overwritten only for a live revision.
                EquipmentVariableRatePrescription equipmentvariablerateprescription = new EquipmentVariableRatePrescription(revision.DBInfo, obj.EquipmentVariableRatePrescriptionID);
                equipmentvariablerateprescription.EquipmentVariableRatePrescriptionID = obj.EquipmentVariableRatePrescriptionID;
                if (revision.Deleted == false)
                {
                    equipmentvariablerateprescription.EquipmentMachineControllerID = obj.EquipmentMachineControllerID;
                    equipmentvariablerateprescription.VariableRatePrescriptionID = obj.VariableRatePrescriptionID;
                }
                equipmentvariablerateprescription.Deleted = revision.Deleted;
                // The database revision is built from the incoming one and this object, and
                // Save(Revision) then writes without calling NewRevision.
                Revision rev = revision.ToDatabaseRevision(obj.EquipmentVariableRatePrescriptionID, equipmentvariablerateprescription);
                equipmentvariablerateprescription.Save(rev);
                r.Success = true;
            }
            catch (System.Exception Ex)
            {
                // Any failure, including malformed JSON, is logged and returned as Success false
                // with the exception text, and nothing is thrown to the caller.
                r.Success = false;
                r.ErrorMessage = "Obj_EquipmentVariableRatePrescription_V1_Factory.ProcessRevision Failed: " + Ex.ToString();
                logger.LogError(Ex.ToString());
            }
            return r;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_EquipmentVariableRatePrescription_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_EquipmentVariableRatePrescription_V1>(revision.ObjectData);

                // Nothing is loaded on this path, so for a deleted revision the controller and
                // prescription IDs stay Guid.Empty and the later INSERT OR REPLACE writes them as
                // empty with deleted set to 1.
                EquipmentVariableRatePrescription_FastUpdate equipmentvariablerateprescription = new EquipmentVariableRatePrescription_FastUpdate();
                equipmentvariablerateprescription.EquipmentVariableRatePrescriptionID = obj.EquipmentVariableRatePrescriptionID;
                if (revision.Deleted == false)
                {
                    equipmentvariablerateprescription.EquipmentMachineControllerID = obj.EquipmentMachineControllerID;
                    equipmentvariablerateprescription.VariableRatePrescriptionID = obj.VariableRatePrescriptionID;
                }
                equipmentvariablerateprescription.Deleted = revision.Deleted;
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.EquipmentVariableRatePrescriptionID, equipmentvariablerateprescription.TableName);

                // The row is queued before its revision. Success true here means only that both
                // were queued, because this method writes nothing to the database.
                FastUpdates.Add(equipmentvariablerateprescription);
                FastUpdates.Add(rev);

                r.Success = true;
            }
            catch (System.Exception Ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_EquipmentVariableRatePrescription_V1_Factory.ProcessRevision Failed: " + Ex.ToString();
                logger.LogError(Ex.ToString());
            }
            return r;
        }
    }
}
