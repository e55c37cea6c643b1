/*
 * Applies received swat map revisions to the local database. The singleton Obj_SwatMaps_Factory,
 * registered for the received object name "swatmap", hands each revision to the version 1 factory.
 * That factory parses the JSON payload into Obj_SwatMap_V1. It then either saves a SwatMap
 * directly or queues a SwatMaps_FastUpdate row plus its revision row for batch writing.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("swatmap")]
    [SRDISingleton]
    class Obj_SwatMaps_Factory : IObj_Factory
    {
        Obj_SwatMaps_V1_Factory arb;
        public Obj_SwatMaps_Factory(Obj_SwatMaps_V1_Factory obj_SwatMaps_V1_Factory)
        {
           arb = obj_SwatMaps_V1_Factory;
        }
        /// <summary>
        /// Always takes the batched path, the V1 overload that fills FastUpdates, and returns its
        /// result unchanged.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return arb.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }

    [SRDISingleton]
    class Obj_SwatMaps_V1_Factory
    {

        /// <summary>
        /// Direct path: builds a SwatMap from the payload's ID, overwrites every field from the
        /// payload, and saves through Save(Revision), which writes without adding a further
        /// revision. The deleted flag comes from the revision, not from the payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var rv = new ProcessRevisionResult();

                var kfobject = JsonConvert.DeserializeObject<Obj_SwatMap_V1>(revision.ObjectData);


                var obj = new SwatMap(revision.DBInfo, kfobject.SwatMapID);

                obj.SwatMapID = kfobject.SwatMapID;
                obj.FieldID = kfobject.FieldID;
                obj.FarmContactID = kfobject.FarmContactID;
                obj.FileReferenceID1 = kfobject.FileReferenceID1;
                obj.FileReferenceID2 = kfobject.FileReferenceID2;
                obj.FileReferenceID3 = kfobject.FileReferenceID3;
                obj.CropPlantingID = kfobject.CropPlantingID;
                obj.Notes = kfobject.Notes;
                obj.MapCaption1 = kfobject.MapCaption1;
                obj.MapCaption2 = kfobject.MapCaption2;
                obj.MapCaption3 = kfobject.MapCaption3;
                obj.DateCreatedTicks = kfobject.DateCreatedTicks;
                obj.Complete = kfobject.Complete;
                obj.Deleted = revision.Deleted;
 
                var priorRevision = revision.ToDatabaseRevision(kfobject.SwatMapID, obj);
                obj.Save(priorRevision);
                
            

            // The returned ProcessRevisionResult is the fresh instance created at the start.
            return rv;
        }

        /// <summary>
        /// Batched path: nothing is written here. The row object and then its revision are appended
        /// to FastUpdates for the caller to write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var rv = new ProcessRevisionResult();

            var kfobject = JsonConvert.DeserializeObject<Obj_SwatMap_V1>(revision.ObjectData);

            var obj = new SwatMaps_FastUpdate();

            obj.SwatMapID = kfobject.SwatMapID;
            obj.FieldID = kfobject.FieldID;
            obj.FarmContactID = kfobject.FarmContactID;
            obj.FileReferenceID1 = kfobject.FileReferenceID1;
            obj.FileReferenceID2 = kfobject.FileReferenceID2;
            obj.FileReferenceID3 = kfobject.FileReferenceID3;
            obj.CropPlantingID = kfobject.CropPlantingID;
            obj.Notes = kfobject.Notes;
            obj.MapCaption1 = kfobject.MapCaption1;
            obj.MapCaption2 = kfobject.MapCaption2;
            obj.MapCaption3 = kfobject.MapCaption3;
            obj.DateCreatedTicks = kfobject.DateCreatedTicks;
            obj.Complete = kfobject.Complete;
            obj.Deleted = revision.Deleted;

            // The revision is keyed by the map's ID and the fast row's table name.
            var priorRevision = revision.ToDatabaseRevisionFast(kfobject.SwatMapID, obj.TableName );
            FastUpdates.Add(obj);
            FastUpdates.Add(priorRevision);

            return rv;

        }

   
    }
}
