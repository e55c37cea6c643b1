/*
 * Applies received "fieldoperationseedrate" sync revisions to the local database. The registered
 * factory passes each revision to the version-1 factory's batching overload. That overload turns
 * the JSON payload into a FieldOperationSeedRate_FastUpdate and a revision record and appends both
 * to the caller's list. A second overload writes directly through FieldOperationSeedRate.Save
 * instead. Both turn exceptions into a failed ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CropRecordsPCL;
using CropRecordsPCL.Models.Seed;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Entry point chosen by the received object name. It holds no logic of its own and takes the
    /// version-1 factory through its constructor.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldoperationseedrate")] 
    [SRDISingleton]
    internal class Obj_FieldOperationSeedRate_Factory : IObj_Factory
    {
        private Obj_FieldOperationSeedRate_V1_Factory apr;
        public Obj_FieldOperationSeedRate_Factory(Obj_FieldOperationSeedRate_V1_Factory obj_FieldOperationSeedRate_V1_Factory)
        {
            apr = obj_FieldOperationSeedRate_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Goes to the batching overload, so nothing is written here; the caller's FastUpdates
            // list has to be executed afterwards.
            return apr.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [SRDISingleton]
    internal class Obj_FieldOperationSeedRate_V1_Factory
    {   
        /// <summary>
        /// Applies a revision straight to the table by loading any existing row, overwriting it
        /// with the payload and saving it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            try
            {
                    
                    Obj_FieldOperationSeedRate_V1 pObj = JsonConvert.DeserializeObject<Obj_FieldOperationSeedRate_V1>(revision.ObjectData);
                // If no row matches, this constructor clears the object, so every field below has
                // to be assigned from the payload.
                FieldOperationSeedRate data = new FieldOperationSeedRate(revision.DBInfo, pObj.FieldOperationSeedRateID);
                double rate = 0;
                // Rate arrives as text. "12.5" parses to 12.5, while "12,5" or an empty string
                // fails to parse, and rate stays 0.
                double.TryParse(pObj.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate);
                data.Rate = rate;
                data.RateUnit = pObj.RateUnit;
                data.FieldOperationID = pObj.FieldOperationID;
                // The key is set again here because a failed load in the constructor has reset it
                // to Guid.Empty.
                data.FieldOperationSeedRateID = pObj.FieldOperationSeedRateID;
                data.CropPlantingVarietyID = pObj.CropPlantingVarietyID;;
                data.CropVarietyID = pObj.CropVarietyID;
                data.CropVarietyName = pObj.CropVarietyName;
                data.FieldWorkOrderSeedRateID = pObj.FieldWorkOrderSeedRateID;
                    // The deleted flag comes from the revision envelope and not from the payload
                    // object.
                    data.Deleted = revision.Deleted;
                Revision rev = revision.ToDatabaseRevision(pObj.FieldOperationSeedRateID, data);
                // Save(rev) skips NewRevision, so applying a received revision does not create
                // another local revision.
                data.Save(rev);
                pr.Success = true;
            }
            catch (Exception ex)
            {
                pr.Success = false;
                // ex.ToString() keeps the exception type and stack trace in the message for the
                // caller.
                pr.ErrorMessage = "Obj_FieldOperationSeedRate_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return (pr);
        }
        /// <summary>
        /// Batching variant that touches no database and only queues work for the caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationSeedRate_V1 pObj = JsonConvert.DeserializeObject<Obj_FieldOperationSeedRate_V1>(revision.ObjectData); 
                var data = new FieldOperationSeedRate_FastUpdate();
                double rate = 0;
                double.TryParse(pObj.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate);
                data.Rate = rate;
                data.RateUnit = pObj.RateUnit;
                data.FieldOperationID = pObj.FieldOperationID;
                data.FieldOperationSeedRateID = pObj.FieldOperationSeedRateID;
                data.CropPlantingVarietyID = pObj.CropPlantingVarietyID;;
                data.CropVarietyID = pObj.CropVarietyID;
                data.CropVarietyName = pObj.CropVarietyName;
                data.CropVarietyID = pObj.CropVarietyID;
                data.CropVarietyName = pObj.CropVarietyName;
                data.FieldWorkOrderSeedRateID = pObj.FieldWorkOrderSeedRateID;
                    data.Deleted = revision.Deleted;
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(pObj.FieldOperationSeedRateID, data.TableName);
                // The row is queued before its revision record, so both land in the list as a
                // pair.
                FastUpdates.Add(data);
                FastUpdates.Add(rev);
                pr.Success = true;
            }
            catch (Exception ex)
            {
                pr.Success = false;
                pr.ErrorMessage = "Obj_FieldOperationSeedRate_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return (pr);
        }
    }
}
