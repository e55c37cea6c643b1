/*
 * Applies a V5 field-hydrology revision, which adds AutoGenerateWaterMapsCompanyID to the V4
 * values. One ProcessRevision writes directly: it fills a FieldHydrology_Desktop record, derives a
 * revision with ToDatabaseRevision and calls Save. The other only collects work: it fills a
 * FieldHydrology_FastUpdate record and appends it and a revision row from ToDatabaseRevisionFast
 * to the caller's FastUpdates list. Both copy payload values only for revisions that are not
 * deleted. Both return failure through ProcessRevisionResult instead of throwing.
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
    internal class Obj_FieldHydrology_V5_Factory
    {

        /// <summary>
        /// Set once by the constructor and read only by the saving overload's catch.
        /// </summary>
        private ILogger<Obj_FieldHydrology_V5_Factory> _logger;
        public Obj_FieldHydrology_V5_Factory(ILogger<Obj_FieldHydrology_V5_Factory> logger)
        {
            _logger = logger;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // If JSON parsing fails here, no record is created or saved, and the catch returns
                // Success false.
                Obj_FieldHydrology_V5 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V5>(revision.ObjectData);

                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // Eight values are copied for a live revision. A deleted revision leaves them out,
                // so the saved record holds just FieldID and Deleted from this method.
                if (!revision.Deleted)
                {
                    recordObj.Ze = obj.Ze;
                    recordObj.IrrigationMethod = obj.IrrigationMethod;
                    recordObj.BulkDensity = obj.BulkDensity;
                    recordObj.Lat = obj.Lat;
                    recordObj.Lon = obj.Lon;
                    recordObj.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    recordObj.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
                    recordObj.AutoGenerateWaterMapsCompanyID = obj.AutoGenerateWaterMapsCompanyID;
             ; }
                // Placed after the if so deletions also set it, and before ToDatabaseRevision,
                // which receives the record.
                recordObj.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                recordObj.Save(newRevision);
                // Set only after Save completes. Any exception on the way skips it, and the catch
                // sets false explicitly.
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V5_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Nothing is saved here. The caller receives the record and then its revision row through
        /// FastUpdates. Errors are reported in the result without logging.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldHydrology_V5 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V5>(revision.ObjectData);


                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                // Same eight assignments as the saving overload. A property added to one block and
                // not the other would make the two paths disagree.
                if (!revision.Deleted)
                {
                    record.Ze = obj.Ze;
                    record.IrrigationMethod = obj.IrrigationMethod;
                    record.BulkDensity = obj.BulkDensity;
                    record.Lat = obj.Lat;
                    record.Lon = obj.Lon;
                    record.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    record.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
                    record.AutoGenerateWaterMapsCompanyID = obj.AutoGenerateWaterMapsCompanyID;
             ; }


                record.Deleted = revision.Deleted;


                // Receives the FieldID and the record's TableName, so it is built only once the
                // record exists.
                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                FastUpdates.Add(record);
                // Runs only after ToDatabaseRevisionFast has succeeded, so the list never receives
                // the revision row without its record.
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V5_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
