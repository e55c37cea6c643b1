/*
 * Applies incoming plant-stand report observation revisions to the local database. The registered
 * singleton factory forwards each received revision to the V1 factory's batching overload. That
 * overload deserializes the JSON payload, builds a fast-update row, and appends the row plus a
 * revision record to the caller's FastUpdates list for later writing. A second V1 overload instead
 * loads the existing row, overwrites it and saves it at once. Either path reports failure through
 * ProcessRevisionResult rather than throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("plantstandreportobservation")]
    [SRDISingleton]//SRDISingleton
    internal class Obj_PlantStandReportObservation_Factory : IObj_Factory
    {
        /// <summary>
        /// Injected V1 handler; the wrapper keeps no other state and passes every call through to
        /// it.
        /// </summary>
        Obj_PlantStandReportObservation_V1_Factory v1Factory;
        public Obj_PlantStandReportObservation_Factory(Obj_PlantStandReportObservation_V1_Factory obj_PlantStandReportObservation_V1_Factory)
        {
            this.v1Factory = obj_PlantStandReportObservation_V1_Factory;
        }
        /// <summary>
        /// Only the batching overload is reached from here, so received revisions are queued in
        /// FastUpdates instead of being written immediately.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [SRDISingleton]//SRDISingleton
    internal class Obj_PlantStandReportObservation_V1_Factory
    {
        private ILogger<Obj_PlantStandReportObservation_V1_Factory> logger;
        public Obj_PlantStandReportObservation_V1_Factory(ILogger<Obj_PlantStandReportObservation_V1_Factory> logger)
        {
            this.logger = logger;

        }
        /// <summary>
        /// Immediate-write path: the constructor loads any existing row for the ID, the revision's
        /// values replace it, and Save(newRevision) writes it without the caller batching anything.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                // A payload that is the JSON literal null deserializes to null, so the first
                // member access throws and the catch turns that into a failed result.
                Obj_PlantStandReportObservation_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_PlantStandReportObservation_V1>(revision.ObjectData);


                var plantStandReportObservation = new PlantStandReportObservation(revision.DBInfo, obj.PlantStandReportObservationID);

                //overwrite the existing values (if any) with what this revision is supposed to be
                plantStandReportObservation.PlantStandReportObservationID = obj.PlantStandReportObservationID;
                // For a deletion only the ID and the Deleted flag are applied; the report, field,
                // planting and observation links keep whatever the loaded row held.
                if (revision.Deleted == false)
                {
                    plantStandReportObservation.PlantStandReportID = obj.PlantStandReportID;
                    plantStandReportObservation.FieldID = obj.FieldID;
                    plantStandReportObservation.CropPlantingID = obj.CropPlantingID;
                    plantStandReportObservation.PlantStandObservationID = obj.PlantStandObservationID;
                }
                plantStandReportObservation.Deleted = revision.Deleted;

                //saving
                var newRevision = revision.ToDatabaseRevision(obj.PlantStandReportObservationID, plantStandReportObservation);
                plantStandReportObservation.Save(newRevision);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_PlantStandReportObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }

            return prr;
        }
         internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_PlantStandReportObservation_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_PlantStandReportObservation_V1>(revision.ObjectData);

                // Built fresh with no database read, so for a deletion the link fields hold only
                // the new object's initial values.
                var plantStandReportObservation = new PlantStandReportObservation_FastUpdate();

                //overwrite the existing values (if any) with what this revision is supposed to be
                plantStandReportObservation.PlantStandReportObservationID = obj.PlantStandReportObservationID;
                if (revision.Deleted == false)
                {
                    plantStandReportObservation.PlantStandReportID = obj.PlantStandReportID;
                    plantStandReportObservation.FieldID = obj.FieldID;
                    plantStandReportObservation.CropPlantingID = obj.CropPlantingID;
                    plantStandReportObservation.PlantStandObservationID = obj.PlantStandObservationID;
                }
                plantStandReportObservation.Deleted = revision.Deleted;

                //saving
                var newRevision = revision.ToDatabaseRevisionFast(obj.PlantStandReportObservationID, plantStandReportObservation.TableName);
                // The row goes in before its revision record. Both are added only after
                // deserialization and ToDatabaseRevisionFast succeed, so a failing revision adds
                // nothing to the list.
                FastUpdates.Add(plantStandReportObservation);
                FastUpdates.Add(newRevision);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_PlantStandReportObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }

            return prr;
        }
    }
}
