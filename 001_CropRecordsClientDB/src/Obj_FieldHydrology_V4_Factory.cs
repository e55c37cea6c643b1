/*
 * Applies a V4 field-hydrology revision, which adds CalculateTexturesUsingSaxton to the V3 values.
 * Both overloads deserialize revision.ObjectData into Obj_FieldHydrology_V4 and copy its values
 * onto a record only for a live revision. The first then saves a FieldHydrology_Desktop record
 * with a revision derived from it. The second appends a FieldHydrology_FastUpdate record and its
 * revision row to the caller's list. Exceptions are turned into a ProcessRevisionResult with
 * Success false, and only the saving overload also logs them.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldHydrology_V4_Factory
    {

        private ILogger<Obj_FieldHydrology_V4_Factory> _logger;
        public Obj_FieldHydrology_V4_Factory(ILogger<Obj_FieldHydrology_V4_Factory> logger)
        {
            _logger = logger;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // The payload type fixes which properties exist, so this overload must be used
                // only for V4 data.
                Obj_FieldHydrology_V4 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V4>(revision.ObjectData);

                // Properties outside the seven copied below keep whatever this constructor gives
                // them.
                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // Seven values are copied for a live revision. For a deletion, the block is
                // skipped and the record carries only FieldID and Deleted.
                if (!revision.Deleted)
                {
                    recordObj.Ze = obj.Ze;
                    recordObj.IrrigationMethod = obj.IrrigationMethod;
                    recordObj.BulkDensity = obj.BulkDensity;
                    recordObj.Lat = obj.Lat;
                    recordObj.Lon = obj.Lon;
                    recordObj.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    recordObj.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
             ; }
                // Assigned for every revision and before ToDatabaseRevision, which is handed this
                // record.
                recordObj.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                // The revision is built from the record first, then saved with it. A throw from
                // either call is caught below with Success left false.
                recordObj.Save(newRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V4_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // If deserialization throws or yields null, the catch runs before anything is
                // added to FastUpdates.
                Obj_FieldHydrology_V4 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V4>(revision.ObjectData);


                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                // Mirrors the saving overload's seven assignments.
                if (!revision.Deleted)
                {
                    record.Ze = obj.Ze;
                    record.IrrigationMethod = obj.IrrigationMethod;
                    record.BulkDensity = obj.BulkDensity;
                    record.Lat = obj.Lat;
                    record.Lon = obj.Lon;
                    record.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    record.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
             ; }


                record.Deleted = revision.Deleted;


                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                FastUpdates.Add(record);
                // The revision row follows its record, so a successful call adds an adjacent pair.
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The message is built the same way as in the saving overload, but nothing is
                // logged here.
                result.ErrorMessage = "Obj_FieldHydrology_V4_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
