/*
 * Connects field regions to the sync pipeline in both directions. FieldRegion_Sync turns a stored
 * region into an Obj_FieldRegion_V1 for sending, and the factories turn a received JSON revision
 * back into a row. Obj_FieldRegion_Factory forwards each received revision to the V1 factory's
 * batched overload, which queues a FastUpdate row and its revision instead of writing them. The
 * other V1 overload loads, overwrites and saves a FieldRegion directly. Both overloads catch
 * failures and report them through ProcessRevisionResult rather than throwing.
 */
using CropRecordsClientDB.FileSync;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using ExcelDataReader;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldregions")]
    public class FieldRegion_Sync : IObj_Sync
    {
        public FieldRegion_Sync()
        {
            ObjectName = "fieldregion";
            ObjectNamePlural = "fieldregions";
            // The version number matches the only object shape built here, Obj_FieldRegion_V1.
            LatestVersion = 1;
        } 
        protected override object GetSyncObject(Revision revision)
        {
            // Loading by the revision's row ID means a region missing from the database still
            // yields an object that carries that ID, with empty fields.
            FieldRegion fieldregion = new CropRecordsClientDB.FieldRegion(revision.DBInfo, revision.RowID);
            fieldregion.FieldRegionID = revision.RowID;

            return ToSyncObject(fieldregion, revision);
        }

        public object ToSyncObject (FieldRegion fieldregion, Revision revision)
        {
            object SyncObject = null;
            try
            {

                CropRecordsPCL.Sync.Obj_FieldRegion_V1 obj = new CropRecordsPCL.Sync.Obj_FieldRegion_V1();

                obj.FieldRegionID = fieldregion.FieldRegionID;
                // For a deleted region or a deleting revision only the ID is filled in, so the
                // receiver gets a record without content.
                if (!fieldregion.Deleted && !revision.Deleted)
                {
                    obj.FieldID = fieldregion.FieldID;
                    obj.Description = fieldregion.Description;
                    obj.FieldRegionType = fieldregion.FieldRegionType;
                    obj.Shape = fieldregion.Shape;
                    obj.ShapeFormat = fieldregion.ShapeFormat;
                    obj.Obsolete = fieldregion.Obsolete;
                }
                SyncObject = obj;
            }
            catch { }

            // Null here means the conversion threw, because the catch above swallows every
            // exception.
            return SyncObject;
        }

    }

    [Attribute_SyncObjectName_Received("fieldregion")]
    [SRDISingleton]
    class Obj_FieldRegion_Factory:IObj_Factory
    {
        private readonly Obj_FieldRegion_V1_Factory _obj_FieldRegion_V1_Factory;

        public Obj_FieldRegion_Factory(Obj_FieldRegion_V1_Factory obj_FieldRegion_V1_Factory)
        {
            _obj_FieldRegion_V1_Factory = obj_FieldRegion_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Received revisions always take the batched path, so nothing is written to the
            // database during this call.
            return _obj_FieldRegion_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_FieldRegion_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                // ObjectData is JSON in the Obj_FieldRegion_V1 shape; a malformed payload throws
                // and is reported through the catch below.
                CropRecordsPCL.Sync.Obj_FieldRegion_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldRegion_V1>(revision.ObjectData);

                FieldRegion fieldregion = new FieldRegion(revision.DBInfo, obj.FieldRegionID);

                fieldregion.FieldRegionID = obj.FieldRegionID;
                fieldregion.FieldID = obj.FieldID;
                fieldregion.Description = obj.Description;
                fieldregion.FieldRegionType = obj.FieldRegionType;
                fieldregion.Shape = obj.Shape;
                fieldregion.ShapeFormat = obj.ShapeFormat;
                fieldregion.Obsolete = obj.Obsolete;
                // Deleted comes from the revision, not from the payload object.
                fieldregion.Deleted = revision.Deleted;

                var newRevision = revision.ToDatabaseRevision(obj.FieldRegionID, fieldregion);

                // Save(Revision) creates no further revision, since newRevision already records
                // this change.
                fieldregion.Save(newRevision);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // ex.ToString keeps the exception type and stack trace in the message.
                processRevisionResult.ErrorMessage = "Obj_FieldRegion_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FieldRegion_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldRegion_V1>(revision.ObjectData);

                FieldRegion_FastUpdate fieldregion = new CropRecordsClientDB.FieldRegion_FastUpdate();

                fieldregion.FieldRegionID = obj.FieldRegionID;
                fieldregion.FieldID = obj.FieldID;
                fieldregion.Description = obj.Description;
                fieldregion.FieldRegionType = obj.FieldRegionType;
                fieldregion.Shape = obj.Shape;
                fieldregion.ShapeFormat = obj.ShapeFormat;
                fieldregion.Obsolete = obj.Obsolete;
                fieldregion.Deleted = revision.Deleted;

                var newRevision = revision.ToDatabaseRevisionFast(obj.FieldRegionID, fieldregion.TableName);

                // Nothing is written here; the row and then its revision are appended to
                // FastUpdates for the caller.
                FastUpdates.Add(fieldregion);
                FastUpdates.Add(newRevision);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FieldRegion_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }

}
