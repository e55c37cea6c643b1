/*
 * Applies "swatmapreportfield" objects received during sync to the local database.
 * Obj_SwatMapReportFields_Factory is the registered entry point: it holds a V1 factory and hands
 * each revision to that factory's fast path, which queues work in the caller's FastUpdates list
 * instead of writing at once. The V1 factory also has a direct path that writes the row and its
 * revision through SwatMapReportField.Save. Both paths deserialize the revision's JSON ObjectData
 * into Obj_SwatMapReportFields_V1, then copy its three IDs and the revision's Deleted flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("swatmapreportfield")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_SwatMapReportFields_Factory : IObj_Factory
    {
        Obj_SwatMapReportFields_V1_Factory _obj_SwatMapReportFields_V1_Factory;
        public Obj_SwatMapReportFields_Factory(Obj_SwatMapReportFields_V1_Factory obj_SwatMapReportFields_V1_Factory)
        {
            _obj_SwatMapReportFields_V1_Factory = obj_SwatMapReportFields_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_SwatMapReportFields_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_SwatMapReportFields_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var retval = new ProcessRevisionResult();
            var obj_data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SwatMapReportFields_V1>(revision.ObjectData);

            // The row is created for the received ID, then every synced field is overwritten from
            // the payload, so local values for these fields do not survive.
            var swatmapreportfield = new SwatMapReportField(revision.DBInfo, obj_data.SwatMapReportFieldID);
            swatmapreportfield.SwatMapReportFieldID = obj_data.SwatMapReportFieldID;
            swatmapreportfield.SwatMapReportID = obj_data.SwatMapReportID;
            swatmapreportfield.SwatMapID = obj_data.SwatMapID;
            swatmapreportfield.Deleted = revision.Deleted;
            var rev = revision.ToDatabaseRevision(obj_data.SwatMapReportFieldID, swatmapreportfield);
            swatmapreportfield.Save(rev);

            return retval;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            var retval = new ProcessRevisionResult();
            var obj_data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_SwatMapReportFields_V1>(revision.ObjectData);

            var fastUpdate = new SwatMapReportFields_FastUpdate();
            fastUpdate.SwatMapReportFieldID = obj_data.SwatMapReportFieldID;
            fastUpdate.SwatMapReportID = obj_data.SwatMapReportID;
            fastUpdate.SwatMapID = obj_data.SwatMapID;
            fastUpdate.Deleted = revision.Deleted;
            var rev = revision.ToDatabaseRevisionFast(obj_data.SwatMapReportFieldID, fastUpdate.TableName);

            // The row update is added before its revision record, so whoever runs FastUpdates
            // receives them in that order.
            FastUpdates.Add(fastUpdate);
            FastUpdates.Add(rev);

            return retval;
        }

    }
}
