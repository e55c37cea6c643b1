namespace CropRecordsClientDB
{
    using CropRecordsPCL.Sync;
    using Newtonsoft.Json;
    using System;
    using CropRecordsPCL;
    using CropRecordsPCL.Models;
    using System.Collections.Generic;

    /// <summary>
    /// Singleton that applies received version 1 map-setting revisions to the local database.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CompanyMapSetting_V1_Factory
    {
        /// <summary>
        /// Interprets the received synci information and merges with the local db.
        /// </summary>
        /// <param name="revision">CropRecords revision object</param>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,  ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // Deserialize
                var obj_CompanyMapSetting_V1 = new Obj_CompanyMapSetting_V1();
                // A null payload or missing fields throw here and are reported through the result.
                obj_CompanyMapSetting_V1 = JsonConvert.DeserializeObject<Obj_CompanyMapSetting_V1>(revision.ObjectData);
                // Create Common Object
                CompanyMapSetting companymapsetting = new CompanyMapSetting(revision.DBInfo, obj_CompanyMapSetting_V1.CompanyID);

                // Add properties
                companymapsetting.MapSettingsJson  =  obj_CompanyMapSetting_V1.MapSettingsJson ;
                // Deletion is taken from the revision envelope rather than the payload.
                companymapsetting.Deleted = revision.Deleted;
                // The id is assigned after loading so the existing row, if any, is updated rather
                // than a new one inserted.
                companymapsetting.CompanyID = obj_CompanyMapSetting_V1.CompanyID;



                // Create a new local revision object
                Revision DatabaseRevision = revision.ToDatabaseRevision(obj_CompanyMapSetting_V1.CompanyID, companymapsetting);

                // Do the save (no revision is created locally)
                companymapsetting.Save(DatabaseRevision);

                // Return a successful result;
                ret.Success = true;
            }
            catch (Exception ex)
            {
                // The full exception text is returned so the failing revision can be traced.
                ret.Success = false;
                ret.ErrorMessage = "Obj_CompanyMapSetting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Interprets the received synci information and merges with the local db.
        /// </summary>
        /// <param name="revision">CropRecords revision object</param>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,  ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Batch variant: rows are only queued, and the caller performs the writes.
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // Deserialize
                var obj_CompanyMapSetting_V1 = new Obj_CompanyMapSetting_V1();
                obj_CompanyMapSetting_V1 = JsonConvert.DeserializeObject<Obj_CompanyMapSetting_V1>(revision.ObjectData);

                // Create Common Object
                CompanyMapSetting_FastUpdate companymapsetting = new CompanyMapSetting_FastUpdate();

                
                // Add properties
                
                companymapsetting.CompanyID = obj_CompanyMapSetting_V1.CompanyID;
                companymapsetting.MapSettingsJson = obj_CompanyMapSetting_V1.MapSettingsJson;
                companymapsetting.Deleted = revision.Deleted;
                    
                // Create a new local revision object
                Revision_FastUpdate DatabaseRevision = revision.ToDatabaseRevisionFast(obj_CompanyMapSetting_V1.CompanyID, companymapsetting.TableName);

                // Add creating FastUpdates to be used by the caller.
                FastUpdates.Add(companymapsetting);
                // The settings row and its revision record are queued together, row first.
                FastUpdates.Add(DatabaseRevision);

                // Return a successful result;
                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_CompanyMapSetting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return ret;
        }
    }
}
