/*
 * Applies received variableratelayerdefault sync revisions, following the same pattern as the land
 * form modification factories. The registered factory forwards to the version 1 factory. That
 * factory deserializes the payload and either saves a VariableRateLayerDefault or queues a
 * fast-update row plus a revision. Unlike the land form factories, both V1 paths here catch every
 * exception and report it in the returned ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratelayerdefault")]
    [SRDISingleton]
    class Obj_VariableRateLayerDefault_Factory : IObj_Factory
    {
        Obj_VariableRateLayerDefault_V1_Factory v1Factory;
        public Obj_VariableRateLayerDefault_Factory(Obj_VariableRateLayerDefault_V1_Factory obj_VariableRateLayerDefault_V1_Factory)
        {
            v1Factory = obj_VariableRateLayerDefault_V1_Factory;
        }
        /// <summary>
        /// Forwards to the V1 overload that queues into the caller's FastUpdates list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_VariableRateLayerDefault_V1_Factory
    {
        /// <summary>
        /// Loads any existing layer default by ID, overwrites its synced fields and saves it with
        /// the converted revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_VariableRateLayerDefault_V1 syncObject = JsonConvert.DeserializeObject<Obj_VariableRateLayerDefault_V1>(revision.ObjectData);

                var LayerDefault = new VariableRateLayerDefault(revision.DBInfo, syncObject.VariableRateLayerDefaultID);

                LayerDefault.VariableRateLayerDefaultID = syncObject.VariableRateLayerDefaultID;
                LayerDefault.SortOrder = syncObject.SortOrder;
                LayerDefault.LayerDefaultJSON = syncObject.LayerDefaultJSON;
                LayerDefault.Description = syncObject.Description;
                LayerDefault.LayerDefaultVersion = syncObject.LayerDefaultVersion;
                LayerDefault.ContactID = syncObject.ContactID;
                // Deletion state comes from the revision rather than from the payload.
                LayerDefault.Deleted = revision.Deleted;

                Revision tempRevision = revision.ToDatabaseRevision(syncObject.VariableRateLayerDefaultID, LayerDefault);
                LayerDefault.Save(tempRevision);
                // Set only after the save returns, so any earlier failure leaves Success false.
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // The message includes ex.ToString(), so it carries the exception type, message
                // and stack trace.
                processRevisionResult.Success = false; processRevisionResult.ErrorMessage = "Obj_VariableRateLayerDefault_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Appends the layer default row and its revision record to FastUpdates, in that order;
        /// nothing is written to the database here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_VariableRateLayerDefault_V1 syncObject = JsonConvert.DeserializeObject<Obj_VariableRateLayerDefault_V1>(revision.ObjectData);

                var layerDefault = new VariableRateLayerDefault_FastUpdate();

                layerDefault.VariableRateLayerDefaultID = syncObject.VariableRateLayerDefaultID;
                layerDefault.SortOrder = syncObject.SortOrder;
                layerDefault.LayerDefaultJSON = syncObject.LayerDefaultJSON;
                layerDefault.Description = syncObject.Description;
                layerDefault.LayerDefaultVersion = syncObject.LayerDefaultVersion;
                layerDefault.ContactID = syncObject.ContactID;
                layerDefault.Deleted = revision.Deleted;

                // Built before either Add, so a throw here leaves FastUpdates unchanged and the
                // caller sees Success false.
                Revision_FastUpdate tempRevision = revision.ToDatabaseRevisionFast(syncObject.VariableRateLayerDefaultID, layerDefault.TableName);
                FastUpdates.Add(layerDefault);
                FastUpdates.Add(tempRevision);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                // No exception escapes this method, so the caller has to check Success to learn of
                // a failure.
                processRevisionResult.Success = false; processRevisionResult.ErrorMessage = "Obj_VariableRateLayerDefault_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }
    }
}
