/*
 * Converts equipment types between database rows and version-1 sync objects. EquipmentType_Sync
 * turns the local row named by an outgoing revision into an Obj_EquipmentType_V1. Inbound,
 * Obj_EquipmentType_Factory carries the received object name in its attribute and hands each
 * revision to Obj_EquipmentType_V1_Factory. That factory either saves the row at once through
 * EquipmentType.Save or, on the fast path, queues a row object and a revision object in the
 * caller's FastUpdates list.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using NLog;
using Scrutor;
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("equipmenttypes")]
    public class EquipmentType_Sync : IObj_Sync
    {
        public EquipmentType_Sync()
        {
            ObjectName = "equipmenttype";
            ObjectNamePlural = "equipmenttypes";
            LatestVersion = 1;
        }

        /// <summary>
        /// The ID is set from revision.RowID after construction, so the outgoing object names the
        /// revision's row whatever the constructor left in the object.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            EquipmentType t = new EquipmentType(revision.DBInfo, revision.RowID);
            t.EquipmentTypeID = revision.RowID;
            return ToSyncObject(t, revision);
        }

        public object ToSyncObject(EquipmentType equipmenttype, Revision revision)
        {
            object sync_obj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_EquipmentType_V1 obj = new CropRecordsPCL.Sync.Obj_EquipmentType_V1();

                obj.EquipmentTypeID = equipmenttype.EquipmentTypeID;

                // When either the row or the revision is deleted, only the ID is sent and the data
                // fields stay at their defaults.
                if ((!equipmenttype.Deleted) && (!revision.Deleted))
                {
                    obj.EquipmentTypeName = equipmenttype.EquipmentTypeName;
                    obj.Obsolete = equipmenttype.Obsolete;
                    // SortOrder travels as a string, and the inbound side parses it back to a
                    // long.
                    obj.SortOrder = equipmenttype.SortOrder.ToString();
                }
                sync_obj = obj;
            }
            catch
            {
            }
            // Any exception while the object is being built leaves the result null.
            return sync_obj;
        }
    }


    [Attribute_SyncObjectName_Received("equipmenttype")]
    [SRDISingleton]
    internal class Obj_EquipmentType_Factory : IObj_Factory
    {
        private Obj_EquipmentType_V1_Factory obj_EquipmentType_V1_Factory;

        public Obj_EquipmentType_Factory(Obj_EquipmentType_V1_Factory obj_EquipmentType_V1_Factory)
        {
            this.obj_EquipmentType_V1_Factory = obj_EquipmentType_V1_Factory;
        }
        /// <summary>
        /// Only the fast-path overload of the V1 factory is reached from here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_EquipmentType_V1_Factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }


    [SRDISingleton]
    internal class Obj_EquipmentType_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            CropRecordsPCL.Sync.Obj_EquipmentType_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_EquipmentType_V1>(revision.ObjectData);

            // The existing row is loaded first, then the ID and, for a live revision, the data
            // fields are overwritten before it is saved with a database revision made from the
            // incoming one.
            EquipmentType equipmenttype = new EquipmentType(revision.DBInfo, obj.EquipmentTypeID);
            equipmenttype.EquipmentTypeID = obj.EquipmentTypeID;
            if (revision.Deleted == false)
            {
                equipmenttype.EquipmentTypeName = obj.EquipmentTypeName;

                long tempLong = 0;
                // A missing or unparsable SortOrder becomes 0, because TryParse sets the out value
                // to 0 on failure: "12" gives 12, "abc" gives 0.
                long.TryParse(obj.SortOrder, out tempLong);
                equipmenttype.SortOrder = tempLong;
                equipmenttype.SortOrder = tempLong;
                equipmenttype.Obsolete = obj.Obsolete;
            }
            equipmenttype.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(obj.EquipmentTypeID, equipmenttype);
            equipmenttype.Save(rev);
            return r;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            CropRecordsPCL.Sync.Obj_EquipmentType_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_EquipmentType_V1>(revision.ObjectData);

            // Nothing is read from or written to the database here; the row and then its revision
            // are only appended to FastUpdates.
            EquipmentType_FastUpdate equipmenttype = new EquipmentType_FastUpdate();
            equipmenttype.EquipmentTypeID = obj.EquipmentTypeID;
            if (revision.Deleted == false)
            {
                equipmenttype.EquipmentTypeName = obj.EquipmentTypeName;

                long tempLong = 0;
                long.TryParse(obj.SortOrder, out tempLong);
                equipmenttype.SortOrder = tempLong;
                equipmenttype.SortOrder = tempLong;
                equipmenttype.Obsolete = obj.Obsolete;
            }
            equipmenttype.Deleted = revision.Deleted;
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.EquipmentTypeID, equipmenttype.TableName);

            FastUpdates.Add(equipmenttype);
            FastUpdates.Add(rev);

            return r;
        }
    }
}
