/*
 * Applies received landformmod sync revisions to the local database. Obj_LandFormMods_Factory is
 * the registered entry point and forwards each revision to the version 1 factory. That factory
 * deserializes the JSON payload and either saves a LandFormMod directly or queues a
 * LandFormMods_FastUpdate row plus its revision record for the caller to write.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("landformmod")]
    [SRDISingleton]
    class Obj_LandFormMods_Factory : IObj_Factory
    {
        Obj_LandFormMods_V1_Factory v1Factory;
        public Obj_LandFormMods_Factory(Obj_LandFormMods_V1_Factory obj_LandFormMods_V1_Factory)
        {
            v1Factory = obj_LandFormMods_V1_Factory;
        }
        /// <summary>
        /// Passes FastUpdates through so that the V1 factory appends to the caller's list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
        
    }

    [SRDISingleton]
    class Obj_LandFormMods_V1_Factory
    {
        /// <summary>
        /// Loads any existing row first, then overwrites every synced field with the payload, so
        /// the save updates an existing row and inserts one otherwise. Exceptions from
        /// deserialization or from the save reach the caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var processRevisionResult = new ProcessRevisionResult();

            Obj_LandFormMods_V1 farmseedingratediv_v1 = JsonConvert.DeserializeObject<Obj_LandFormMods_V1>(revision.ObjectData);

            var lfMods = new LandFormMod(revision.DBInfo, farmseedingratediv_v1.LandFormModID);

            lfMods.LandFormModID = farmseedingratediv_v1.LandFormModID;
            lfMods.CompanyID = farmseedingratediv_v1.CompanyID;
            lfMods.Description = farmseedingratediv_v1.Description;
            lfMods.Category = farmseedingratediv_v1.Category;
            lfMods.JsonData = farmseedingratediv_v1.JsonData;
            lfMods.JsonVersion = farmseedingratediv_v1.JsonVersion;
            lfMods.Region = farmseedingratediv_v1.Region;
            lfMods.Obsolete = farmseedingratediv_v1.Obsolete;
            // Deletion state comes from the revision, not from the payload.
            lfMods.Deleted = revision.Deleted;

            Revision tempRevision = revision.ToDatabaseRevision(farmseedingratediv_v1.LandFormModID, lfMods);
            // Save(Revision) calls no NewRevision, so this save adds no revision of its own.
            lfMods.Save(tempRevision);

            return processRevisionResult;
        }

        /// <summary>
        /// Writes nothing itself: the row and its revision record are appended to FastUpdates, row
        /// first, for a later bulk write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var processRevisionResult = new ProcessRevisionResult();

            Obj_LandFormMods_V1 farmseedingratediv_v1 = JsonConvert.DeserializeObject<Obj_LandFormMods_V1>(revision.ObjectData);

            var lfMods = new LandFormMods_FastUpdate();

            lfMods.LandFormModID = farmseedingratediv_v1.LandFormModID;
            lfMods.CompanyID = farmseedingratediv_v1.CompanyID;
            lfMods.Description = farmseedingratediv_v1.Description;
            lfMods.Category = farmseedingratediv_v1.Category;
            lfMods.JsonData = farmseedingratediv_v1.JsonData;
            lfMods.JsonVersion = farmseedingratediv_v1.JsonVersion;
            lfMods.Region = farmseedingratediv_v1.Region;
            lfMods.Obsolete = farmseedingratediv_v1.Obsolete;
            lfMods.Deleted = revision.Deleted;

            // Built before either Add, so if it throws, FastUpdates is left unchanged.
            Revision_FastUpdate tempRevision = revision.ToDatabaseRevisionFast(farmseedingratediv_v1.LandFormModID, lfMods.TableName);
            FastUpdates.Add(lfMods);
            FastUpdates.Add(tempRevision);

            return processRevisionResult;
        }
    }
}
