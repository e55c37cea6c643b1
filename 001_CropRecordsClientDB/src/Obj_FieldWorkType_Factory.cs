/*
 * Applies field work type revisions received by sync. Obj_FieldWorkType_Factory is tied to the
 * received object name and passes each revision to the FastUpdates overload of the V1 factory.
 * That overload deserializes the JSON payload, builds a FieldWorkType_FastUpdate and a revision
 * fast update, and appends both to the caller's list instead of writing them. The other V1
 * overload loads a FieldWorkType and saves it immediately together with a database revision. Both
 * return a new ProcessRevisionResult with none of its members set here.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB {
    [Attribute_SyncObjectName_Received("fieldworktype")]
    [SRDISingleton]//Singleton Register Dependency Injection
    class Obj_FieldWorkType_Factory :  IObj_Factory {

        Obj_FieldWorkType_V1_Factory _obj_FieldWorkType_V1_Factory;

        public Obj_FieldWorkType_Factory(Obj_FieldWorkType_V1_Factory obj_FieldWorkType_V1_Factory) {
            _obj_FieldWorkType_V1_Factory = obj_FieldWorkType_V1_Factory;
        }


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates) {
            return _obj_FieldWorkType_V1_Factory.ProcessRevision(revision,clientDeviceUser,ref FastUpdates);
        }
    }


    [SRDISingleton]//Singleton Register Dependency Injection
    internal class Obj_FieldWorkType_V1_Factory {

        /// <summary>
        /// The direct path writes straight away through FieldWorkType.Save, instead of queuing the
        /// change as the FastUpdates overload does.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_FieldWorkType_V1 syncRev = JsonConvert.DeserializeObject<Obj_FieldWorkType_V1>(revision.ObjectData);
            FieldWorkType fieldworktype = new FieldWorkType(revision.DBInfo,syncRev.FieldWorkTypeID);
            fieldworktype.FieldWorkTypeID = syncRev.FieldWorkTypeID;
            // For a deleted revision only the id and the Deleted flag are set; the other values
            // keep whatever the loaded object already held.
            if (!revision.Deleted) {
                fieldworktype.Description = syncRev.Description;
                long SortOrder = 0;
                // TryParse sets SortOrder to 0 when the text is null, not numeric or too large for
                // a long; for example "abc" gives 0.
                long.TryParse(syncRev.SortOrder,out SortOrder);
                fieldworktype.SortOrder = SortOrder;
                fieldworktype.SortOrder = SortOrder;
                fieldworktype.Obsolete = syncRev.Obsolete;
            }
            fieldworktype.Deleted = revision.Deleted;
            Revision databaseRev = revision.ToDatabaseRevision(syncRev.FieldWorkTypeID, fieldworktype);
            fieldworktype.Save(databaseRev);
            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates) {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_FieldWorkType_V1 syncRev = JsonConvert.DeserializeObject<Obj_FieldWorkType_V1>(revision.ObjectData);
            FieldWorkType_FastUpdate fieldworktype = new FieldWorkType_FastUpdate();
            fieldworktype.FieldWorkTypeID = syncRev.FieldWorkTypeID;
            // For a deleted revision the queued row keeps its defaults, an empty Description and
            // the current ticks as SortOrder, and the INSERT OR REPLACE writes those values.
            if (!revision.Deleted) {
                fieldworktype.Description = syncRev.Description;
                long SortOrder = 0;
                long.TryParse(syncRev.SortOrder,out SortOrder);
                fieldworktype.SortOrder = SortOrder;
                fieldworktype.SortOrder = SortOrder;
                fieldworktype.Obsolete = syncRev.Obsolete;
            }
            fieldworktype.Deleted = revision.Deleted;
            Revision_FastUpdate databaseRev = revision.ToDatabaseRevisionFast(syncRev.FieldWorkTypeID, fieldworktype.TableName);
            // The row is queued before its revision entry, and both go into the list the caller
            // passed in by ref.
            FastUpdates.Add(fieldworktype);
            FastUpdates.Add(databaseRev);
            return processRevisionResult;
        }
    }
}
