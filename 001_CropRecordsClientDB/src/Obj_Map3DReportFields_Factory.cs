/*
 * Turns a received sync revision for a 3D map report field into database work. The outer factory
 * is registered by its attribute under the received object name "map3dreportfield". It takes an
 * injected version-1 factory and forwards every revision to that factory's fast-update overload.
 * That overload deserializes the revision's JSON, copies the IDs and the deleted flag into a
 * fast-update row, and appends that row and a matching revision row to the caller's list for the
 * caller to execute later. The other overload writes the row immediately through
 * Map3DReportField.Save.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("map3dreportfield")]
    [SRDISingleton()]
    class Obj_Map3DReportFields_Factory : IObj_Factory
    {
        public Obj_Map3DReportFields_Factory(Obj_Map3DReportFields_V1_Factory obj_Map3DReportFields_V1_Factory)
        {
            this.obj_Map3DReportFields_V1_Factory = obj_Map3DReportFields_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the fast-update overload is reached from here, so this call writes nothing to
            // the database; its two rows end up in FastUpdates.
            return obj_Map3DReportFields_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
        Obj_Map3DReportFields_V1_Factory obj_Map3DReportFields_V1_Factory;
    }

    [SRDISingleton()]
    class Obj_Map3DReportFields_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevision = new ProcessRevisionResult();

            // ObjectData holds the JSON of an Obj_Map3DReportField_V1, and its field ID keys the
            // row constructor, the row itself and the revision.
            CropRecordsPCL.Sync.Obj_Map3DReportField_V1 sync = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Map3DReportField_V1>(revision.ObjectData);

            Map3DReportField map3dreportfield = new Map3DReportField(revision.DBInfo, sync.Map3DReportFieldID);

            map3dreportfield.Map3DReportFieldID = sync.Map3DReportFieldID;
            map3dreportfield.Map3DReportID = sync.Map3DReportID;
            map3dreportfield.Map3DID = sync.Map3DID;
            map3dreportfield.Deleted = revision.Deleted;

            // The revision is built only after the row's fields are filled, and it is handed to
            // Save together with the row.
            Revision databaseRevision = revision.ToDatabaseRevision(sync.Map3DReportFieldID, map3dreportfield);
            map3dreportfield.Save(databaseRevision);

            return processRevision;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The returned result is never changed, so callers always get a default
            // ProcessRevisionResult.
            ProcessRevisionResult processRevision = new ProcessRevisionResult();
            CropRecordsPCL.Sync.Obj_Map3DReportField_V1 sync = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_Map3DReportField_V1>(revision.ObjectData);


            // The fast-update row carries only the three IDs and the deleted flag.
            Map3DReportFields_FastUpdate map3dreportfield_fastupdate = new Map3DReportFields_FastUpdate();
            map3dreportfield_fastupdate.Map3DReportFieldID = sync.Map3DReportFieldID;
            map3dreportfield_fastupdate.Map3DReportID = sync.Map3DReportID;
            map3dreportfield_fastupdate.Map3DID = sync.Map3DID;
            map3dreportfield_fastupdate.Deleted = revision.Deleted;

            // The revision row is linked to the data row through the field ID and the data row's
            // TableName rather than through the row object.
            Revision_FastUpdate revision_fastupdate = revision.ToDatabaseRevisionFast(sync.Map3DReportFieldID, map3dreportfield_fastupdate.TableName);

            // The data row is appended before its revision row, so the two stay adjacent and in
            // that order in the list.
            FastUpdates.Add(map3dreportfield_fastupdate);
            FastUpdates.Add(revision_fastupdate);


            return processRevision;
        }
    }
}
