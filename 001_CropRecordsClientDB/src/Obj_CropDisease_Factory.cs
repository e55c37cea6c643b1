/*
 * Applies crop-disease objects received during sync. Obj_CropDisease_Factory is matched to the
 * name cropdisease and hands each revision to the version 1 factory's queued path. That path
 * decodes the JSON payload into a CropDisease_FastUpdate and appends it, followed by its revision
 * record, to the caller's list for later writing. The other V1 overload instead loads the
 * CropDisease and saves it at once.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data.SQLite;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    [Attribute_SyncObjectName_Received("cropdisease")]
    [SRDISingleton]
    internal class Obj_CropDisease_Factory : IObj_Factory
    {
        Obj_CropDisease_V1_Factory v1Factory;

        public Obj_CropDisease_Factory(Obj_CropDisease_V1_Factory obj_CropDisease_V1_Factory)
        {
            v1Factory = obj_CropDisease_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [SRDISingleton]
    internal class Obj_CropDisease_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_CropDisease_V1 item = JsonConvert.DeserializeObject<Obj_CropDisease_V1>(revision.ObjectData);
            // The ID is assigned after construction, so the saved row carries the received ID
            // whatever loading set.
            CropDisease cropDisease = new CropDisease(revision.DBInfo, item.CropDiseaseID);
            cropDisease.CropDiseaseID = item.CropDiseaseID;
            // For a deleted revision, only the ID and the Deleted flag come from the payload.
            if (!revision.Deleted)
            {
                cropDisease.DiseaseName = item.DiseaseName;
                cropDisease.CropID = item.CropID;
                cropDisease.Obsolete = item.Obsolete;
            }
            cropDisease.Deleted = revision.Deleted;
            Revision revision2 = revision.ToDatabaseRevision(item.CropDiseaseID, cropDisease);
            cropDisease.Save(revision2);
            // Both overloads return a new, unmodified ProcessRevisionResult.
            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_CropDisease_V1 item = JsonConvert.DeserializeObject<Obj_CropDisease_V1>(revision.ObjectData);
            CropDisease_FastUpdate cropDisease = new CropDisease_FastUpdate();
            cropDisease.CropDiseaseID = item.CropDiseaseID;
            // On a deleted revision the queued row keeps its defaults: empty name, Guid.Empty crop
            // and Obsolete false. INSERT OR REPLACE then writes these over any stored values.
            if (!revision.Deleted)
            {
                cropDisease.DiseaseName = item.DiseaseName;
                cropDisease.CropID = item.CropID;
                cropDisease.Obsolete = item.Obsolete;
            }
            cropDisease.Deleted = revision.Deleted;
            Revision_FastUpdate revision2 = revision.ToDatabaseRevisionFast(item.CropDiseaseID, cropDisease.TableName);
            // The row is added before its revision record, and that order is kept in the list.
            FastUpdates.Add(cropDisease);
            FastUpdates.Add(revision2);
            return processRevisionResult;
        }
    }
}
