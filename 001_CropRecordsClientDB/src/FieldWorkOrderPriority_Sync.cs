/*
 * Turns a stored priority row into the Obj_FieldWorkOrderPriority_V1 object sent during sync.
 * GetSyncObject loads the row named by a revision and hands it to ToSyncObject. ToSyncObject
 * always copies the key, and copies the other fields as text only when neither the row nor the
 * revision is deleted.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldworkorderpriorities")]
    public class FieldWorkOrderPriority_Sync : IObj_Sync
    {
        public FieldWorkOrderPriority_Sync() : base()
        {
            ObjectName = "fieldworkorderpriority";
            ObjectNamePlural = "fieldworkorderpriorities";
            // Version 1 matches the Obj_FieldWorkOrderPriority_V1 shape built below.
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // If the row is gone, Load leaves the other fields at their cleared defaults, e.g.
            // Priority 0 and an empty description.
            FieldWorkOrderPriority fieldworkorderpriority = new FieldWorkOrderPriority(revision.DBInfo, revision.RowID);
            fieldworkorderpriority.FieldWorkOrderID = revision.RowID;      // Use rowid in revision because object might not exist anymore

            return ToSyncObject(fieldworkorderpriority, revision);
        }



        public object ToSyncObject(FieldWorkOrderPriority fieldworkorderpriority, Revision revision)
        {
            object result = null;

            try
            {
                Obj_FieldWorkOrderPriority_V1 obj = new Obj_FieldWorkOrderPriority_V1();
                obj.FieldWorkOrderID = fieldworkorderpriority.FieldWorkOrderID;

                // A deleted row or revision sends only the key, leaving the other fields at their
                // defaults.
                if (!fieldworkorderpriority.Deleted && !revision.Deleted)
                {

                    // Numbers go out as text; the V1 factory parses them back and uses 0 for any
                    // text that is not an integer.
                    obj.SortOrder = fieldworkorderpriority.SortOrder.ToString();
                    obj.Priority = fieldworkorderpriority.Priority.ToString();
                    obj.PriorityDescription = fieldworkorderpriority.PriorityDescription;
                }

                result = obj;
            }
            catch { }

            // Any exception above is caught without rethrowing, so the caller gets null instead.
            return result;
        }

    }
}
