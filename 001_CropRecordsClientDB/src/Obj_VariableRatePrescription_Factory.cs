/*
 * Turns a received variable-rate prescription sync revision into a database write by choosing a
 * handler for its version. The outer factory reads revision.ObjectVersion and forwards the
 * revision, the device user and the shared FastUpdates list to the V1, V2 or V3 factory. All three
 * factories are injected once through its constructor. The V1 handler deserializes
 * revision.ObjectData as JSON into an Obj_VariableRatePrescription_V1 and copies its fields into
 * one of two targets. One target is a VariableRatePrescription that it saves at once; the other is
 * a fast-update row that it appends, with a matching revision row, to the caller's list. Failures
 * come back inside ProcessRevisionResult instead of being thrown.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]  //registered as a Singleton in global config
    [Attribute_SyncObjectName_Received("variablerateprescription")]
    class Obj_VariableRatePrescription_Factory : IObj_Factory
    {
        /// <summary>
        /// Version handlers supplied by the constructor; ProcessRevision only reads them, so each
        /// instance keeps the same three handlers for its lifetime.
        /// </summary>
        private Obj_VariableRatePrescription_V1_Factory Obj_VariableRatePrescription_V1_Factory;
        private Obj_VariableRatePrescription_V2_Factory Obj_VariableRatePrescription_V2_Factory;
        private Obj_VariableRatePrescription_V3_Factory Obj_VariableRatePrescription_V3_Factory;
        public Obj_VariableRatePrescription_Factory(Obj_VariableRatePrescription_V1_Factory obj_VariableRatePrescription_V1_Factory, Obj_VariableRatePrescription_V2_Factory obj_VariableRatePrescription_V2_Factory, Obj_VariableRatePrescription_V3_Factory obj_VariableRatePrescription_V3_Factory)
        {
            this.Obj_VariableRatePrescription_V1_Factory = obj_VariableRatePrescription_V1_Factory;
            this.Obj_VariableRatePrescription_V2_Factory = obj_VariableRatePrescription_V2_Factory;
            this.Obj_VariableRatePrescription_V3_Factory = obj_VariableRatePrescription_V3_Factory;
        }
        /// <summary>
        /// Chooses the handler from ObjectVersion alone and returns its result unchanged;
        /// FastUpdates is passed on by ref, so the chosen handler appends to the caller's own list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // Example: ObjectVersion 1 goes to V1 and 2 goes to V2, while any other value, such as
            // 3, 0 or 7, falls through to the V3 handler.
            if (revision.ObjectVersion == 1)
            {
                return Obj_VariableRatePrescription_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return Obj_VariableRatePrescription_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_VariableRatePrescription_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }

    }
    /// <summary>
    /// Handles version-1 payloads; both ProcessRevision overloads parse the same JSON shape and
    /// differ only in whether they save the record here or queue rows in a list.
    /// </summary>
    [SRDISingleton]  //registered as a Singleton in global config
    class Obj_VariableRatePrescription_V1_Factory
    {
        private Microsoft.Extensions.Logging.ILogger<Obj_VariableRatePrescription_V1_Factory> _logger;
        public Obj_VariableRatePrescription_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_VariableRatePrescription_V1_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Direct path: builds a VariableRatePrescription for the payload's ID, copies every
        /// payload field onto it, and calls Save with a database Revision built from the incoming
        /// one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            // Any exception from parsing, mapping or Save is caught below, so the caller gets
            // Success false with the exception text rather than a throw.
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRatePrescription_V1 variablerateprescription_v1 = JsonConvert.DeserializeObject<Obj_VariableRatePrescription_V1>(revision.ObjectData);

                VariableRatePrescription variablerateprescription = new VariableRatePrescription(revision.DBInfo, variablerateprescription_v1.VariableRatePrescriptionID);
                variablerateprescription.CropPlantingID = variablerateprescription_v1.CropPlantingID;
                variablerateprescription.FarmContactID = variablerateprescription_v1.FarmContactID;
                variablerateprescription.FieldID = variablerateprescription_v1.FieldID;
                variablerateprescription.MachineControllerType = variablerateprescription_v1.MachineControllerType;
                variablerateprescription.MapFileReferenceID = variablerateprescription_v1.MapFileReferenceID;
                variablerateprescription.Notes = variablerateprescription_v1.Notes;
                variablerateprescription.PrescriptionFileReferenceID = variablerateprescription_v1.PrescriptionFileReferenceID;
                variablerateprescription.PrescriptionFileName = variablerateprescription_v1.PrescriptionFileName;
                variablerateprescription.PrescriptionFormat = variablerateprescription_v1.PrescriptionFormat;
                variablerateprescription.PrescriptionJSON = variablerateprescription_v1.PrescriptionJSON;
                variablerateprescription.Description = variablerateprescription_v1.Description;
                // SpecifyKind relabels the value as UTC without shifting it, so 10:00 stays 10:00
                // whatever Kind the JSON parse produced.
                variablerateprescription.PrescriptionDate = DateTime.SpecifyKind(variablerateprescription_v1.PrescriptionDate, DateTimeKind.Utc);
                variablerateprescription.FieldWorkOrderID = variablerateprescription_v1.FieldWorkOrderID;
                // The deleted flag is taken from the revision envelope, not from the payload.
                variablerateprescription.Deleted = revision.Deleted;
                // The database revision is built from the payload's ID and the filled-in object
                // before Save, which receives it.
                Revision revision2 = revision.ToDatabaseRevision(variablerateprescription_v1.VariableRatePrescriptionID, variablerateprescription);
                variablerateprescription.Save(revision2);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_VariableRatePrescription_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Batched path: it does not call Save; instead it fills a
        /// VariableRatePrescription_FastUpdate row and queues it in FastUpdates together with a
        /// Revision_FastUpdate.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRatePrescription_V1 variablerateprescription_v1 = JsonConvert.DeserializeObject<Obj_VariableRatePrescription_V1>(revision.ObjectData);

                VariableRatePrescription_FastUpdate variablerateprescription_FastUpdate = new VariableRatePrescription_FastUpdate();
                variablerateprescription_FastUpdate.CropPlantingID = variablerateprescription_v1.CropPlantingID;
                variablerateprescription_FastUpdate.FarmContactID = variablerateprescription_v1.FarmContactID;
                variablerateprescription_FastUpdate.FieldID = variablerateprescription_v1.FieldID;
                variablerateprescription_FastUpdate.MachineControllerType = variablerateprescription_v1.MachineControllerType;
                variablerateprescription_FastUpdate.MapFileReferenceID = variablerateprescription_v1.MapFileReferenceID;
                variablerateprescription_FastUpdate.Notes = variablerateprescription_v1.Notes;
                variablerateprescription_FastUpdate.PrescriptionFileReferenceID = variablerateprescription_v1.PrescriptionFileReferenceID;
                variablerateprescription_FastUpdate.PrescriptionFileName = variablerateprescription_v1.PrescriptionFileName;
                variablerateprescription_FastUpdate.PrescriptionFormat = variablerateprescription_v1.PrescriptionFormat;
                variablerateprescription_FastUpdate.PrescriptionJSON = variablerateprescription_v1.PrescriptionJSON;
                variablerateprescription_FastUpdate.Description = variablerateprescription_v1.Description;
                variablerateprescription_FastUpdate.PrescriptionDate = DateTime.SpecifyKind(variablerateprescription_v1.PrescriptionDate, DateTimeKind.Utc);
                variablerateprescription_FastUpdate.FieldWorkOrderID = variablerateprescription_v1.FieldWorkOrderID;
                variablerateprescription_FastUpdate.Deleted = revision.Deleted;
                // Unlike the direct path, where the ID goes in through the constructor, the key is
                // assigned here as a field.
                variablerateprescription_FastUpdate.VariableRatePrescriptionID = variablerateprescription_v1.VariableRatePrescriptionID;
                // The revision row uses the same ID and the fast row's TableName, so both queued
                // entries refer to one record.
                Revision_FastUpdate revision2 = revision.ToDatabaseRevisionFast(variablerateprescription_v1.VariableRatePrescriptionID, variablerateprescription_FastUpdate.TableName);
                // The data row is added first, then its revision; if anything above throws,
                // neither is added and the list stays as it was.
                FastUpdates.Add(variablerateprescription_FastUpdate);
                FastUpdates.Add(revision2);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_VariableRatePrescription_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                // This overload also logs the failure, while the direct overload above only
                // returns it.
                _logger.LogError(ex.ToString());
            }
            return processRevisionResult;
        }


    }
}
