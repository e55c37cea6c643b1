/*
 * Builds the outgoing sync payload for a field work type revision. GetSyncObject loads the row
 * named by the revision's RowID, and ToSyncObject copies that row into an Obj_FieldWorkType_V1.
 * For a deleted row or a deleted revision only the id is sent.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB {
    [Attribute_SyncObjectName_Revision("fieldworktypes")]
    public class FieldWorkType_Sync : IObj_Sync {
        public FieldWorkType_Sync() {
            ObjectName = "fieldworktype";
            ObjectNamePlural = "fieldworktypes";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision) {
            FieldWorkType fieldworktype = new FieldWorkType(revision.DBInfo, revision.RowID);
            fieldworktype.FieldWorkTypeID = revision.RowID;
            return ToSyncObject(fieldworktype,revision);
        }

        public object ToSyncObject(FieldWorkType fieldworktype,Revision revision) {
            object syncObject = null;

            try {
                Obj_FieldWorkType_V1 obj_FieldWorkType_V1 = new Obj_FieldWorkType_V1();
                obj_FieldWorkType_V1.FieldWorkTypeID = fieldworktype.FieldWorkTypeID;
                // Either deleted flag leaves the payload holding just the id, so a deletion is
                // sent with no description, obsolete flag or sort order.
                if (!fieldworktype.Deleted && !revision.Deleted) {
                    obj_FieldWorkType_V1.Description = fieldworktype.Description;
                    obj_FieldWorkType_V1.Obsolete = fieldworktype.Obsolete;
                    // SortOrder goes out as a string; the receiving factory parses it back into a
                    // long.
                    obj_FieldWorkType_V1.SortOrder = fieldworktype.SortOrder.ToString();
                }
                syncObject = obj_FieldWorkType_V1;
            } catch {

            }

            return syncObject;
        }


    }
}
