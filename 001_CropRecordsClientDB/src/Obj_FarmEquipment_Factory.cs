/*
 * Applies received farmequipment sync revisions on the client. Obj_FarmEquipment_Factory is
 * registered for the received name farmequipment and passes each revision to the version-1 factory
 * given in its constructor. The version-1 factory deserializes the JSON payload, then takes one of
 * two paths. One saves the row at once through FarmEquipment; the other queues a
 * FarmEquipment_FastUpdate and its revision for a later batch write.
 */
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("farmequipment")]
    [SRDISingleton]
    class Obj_FarmEquipment_Factory : IObj_Factory
    {
        Obj_FarmEquipment_V1_Factory _Obj_FarmEquipment_V1_Factory;

        public Obj_FarmEquipment_Factory(Obj_FarmEquipment_V1_Factory obj_FarmEquipment_V1_Factory) : base()
        {
            _Obj_FarmEquipment_V1_Factory = obj_FarmEquipment_V1_Factory;
        }

        /// <summary>
        /// Only the fast-update overload is forwarded. The caller's list grows by the entries the
        /// version-1 factory appends.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_FarmEquipment_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_FarmEquipment_V1_Factory
    {
        ILogger<Obj_FarmEquipment_V1_Factory> _logger;
        public Obj_FarmEquipment_V1_Factory(ILogger<Obj_FarmEquipment_V1_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Loads the current row first, so for a deleted revision the stored field values stay and
        /// only the deleted flag changes. Save(newrev) creates no further revision, because newrev
        /// is built from the received one. If SaveObject rethrows, the catch reports Success false
        /// with the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                var obj_FarmEquipment_V1 = JsonConvert.DeserializeObject<Obj_FarmEquipment_V1>(revision.ObjectData);
                var ft = new FarmEquipment(revision.DBInfo, obj_FarmEquipment_V1.FarmEquipmentID);
                // Set again because Load clears the ID when the row does not exist yet. The save
                // then inserts under the sender's ID.
                ft.FarmEquipmentID = obj_FarmEquipment_V1.FarmEquipmentID;
                if (!revision.Deleted)//Dont update with empty values is it is a deleted record.
                {
                    ft.EquipmentID = obj_FarmEquipment_V1.EquipmentID;
                    ft.FarmID = obj_FarmEquipment_V1.FarmID;
                    ft.IsOwner = obj_FarmEquipment_V1.IsOwner;
                    ft.IsRenter = obj_FarmEquipment_V1.IsRenter;
                }
                ft.Deleted = revision.Deleted;
                var newrev = revision.ToDatabaseRevision(obj_FarmEquipment_V1.FarmEquipmentID, ft);
                ft.Save(newrev);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_FarmEquipment_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return prr;
        }

        /// <summary>
        /// Writes nothing itself: the row and then its revision are appended to FastUpdates for a
        /// later batch. Nothing is loaded, so on a deleted revision the other fields stay at empty
        /// IDs and false. Success here means only that the entries were queued.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                var obj_FarmEquipment_V1 = JsonConvert.DeserializeObject<Obj_FarmEquipment_V1>(revision.ObjectData);
                var ft = new FarmEquipment_FastUpdate();
                ft.FarmEquipmentID = obj_FarmEquipment_V1.FarmEquipmentID;
                if (!revision.Deleted)//Dont update with empty values is it is a deleted record.
                {
                    ft.EquipmentID = obj_FarmEquipment_V1.EquipmentID;
                    ft.FarmID = obj_FarmEquipment_V1.FarmID;
                    ft.IsOwner = obj_FarmEquipment_V1.IsOwner;
                    ft.IsRenter = obj_FarmEquipment_V1.IsRenter;
                }
                ft.Deleted = revision.Deleted;
                // The revision is built from the table name rather than from a row object, so it
                // can be queued beside the row without any database read.
                var newrev = revision.ToDatabaseRevisionFast(obj_FarmEquipment_V1.FarmEquipmentID, ft.TableName);
                FastUpdates.Add(ft);
                FastUpdates.Add(newrev);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_FarmEquipment_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return prr;
        }
    }
}
