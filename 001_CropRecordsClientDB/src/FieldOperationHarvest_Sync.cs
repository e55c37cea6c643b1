/*
 * Turns a stored fieldoperationharvests row into the version 1 object sent for a revision. The
 * attribute and the constructor supply the table name, object names and latest version that the
 * sync code reads.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldoperationharvests")]
    public class FieldOperationHarvest_Sync : IObj_Sync
    {

        public FieldOperationHarvest_Sync()
        {
            ObjectName = "fieldoperationharvest";
            ObjectNamePlural = "fieldoperationharvests";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The ID is set again after loading because a failed Load leaves it as Guid.Empty.
            var obj = new FieldOperationHarvest(revision.DBInfo, revision.RowID);
            obj.FieldOperationHarvestID = revision.RowID;
            var mySync = ToSyncObject(obj, revision);
            return mySync;
        }
        public object ToSyncObject(FieldOperationHarvest fieldoperationharvest, Revision revision)
        {
            object syncObj = null;

            try
            {
                Obj_FieldOperationHarvest_V1 obj = new Obj_FieldOperationHarvest_V1();

                obj.FieldOperationHarvestID = fieldoperationharvest.FieldOperationHarvestID;

                // A deleted row or revision sends only the ID; the other fields keep the defaults
                // of Obj_FieldOperationHarvest_V1.
                if (!fieldoperationharvest.Deleted && !revision.Deleted)
                {
                    obj.Notes = fieldoperationharvest.Notes;
                    obj.FieldOperationID = fieldoperationharvest.FieldOperationID;
                    obj.FieldOperationHarvestID = fieldoperationharvest.FieldOperationHarvestID;
                    obj.FieldWorkOrderHarvestID = fieldoperationharvest.FieldWorkOrderHarvestID;
                    obj.HarvestOperationType = fieldoperationharvest.HarvestOperationType;
                }
                syncObj = obj;
            }
            catch { }
            return syncObj;
        }
    }
}
