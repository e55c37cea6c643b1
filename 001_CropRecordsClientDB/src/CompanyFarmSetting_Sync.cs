/*
 * Applies received version-1 sync data for company farm settings to the local database.
 * Obj_CompanyFarmSetting_Factory handles the "companyfarmsetting" object name and forwards each
 * revision to the V1 factory's batched overload. That overload deserializes the JSON, fills a
 * CompanyFarmSetting_FastUpdate, and appends it and a fast revision record to the caller's list
 * for later writing. The other overload instead loads the row and saves it right away. Both report
 * failure through ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;


namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyFarmSetting_V1_Factory
    {
        private readonly ILogger<Obj_CompanyFarmSetting_V1_Factory> _logger;

        public Obj_CompanyFarmSetting_V1_Factory(ILogger<Obj_CompanyFarmSetting_V1_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Applies one revision directly: the existing row is loaded, overwritten and saved.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_CompanyFarmSetting_V1 CompanyFarmSetting1 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyFarmSetting_V1>(revision.ObjectData);

                // The constructor loads any stored row, so for a delete revision the stored values
                // are kept and only the deleted flag changes.
                CompanyFarmSetting CompanyFarmSetting = new CompanyFarmSetting(revision.DBInfo, CompanyFarmSetting1.CompanyFarmSettingID);            
                                // Needed because a failed load resets the ID to Guid.Empty; this
                                // way an ID that is new to this database is inserted under that
                                // same ID.
                                CompanyFarmSetting.CompanyFarmSettingID = CompanyFarmSetting1.CompanyFarmSettingID;
                if (!revision.Deleted)
                {
                CompanyFarmSetting.CompanyID = CompanyFarmSetting1.CompanyID;
                CompanyFarmSetting.FarmID = CompanyFarmSetting1.FarmID;
                CompanyFarmSetting.CompanySalesRegionID = CompanyFarmSetting1.CompanySalesRegionID;
                CompanyFarmSetting.FarmNumber = CompanyFarmSetting1.FarmNumber;
                }
            
                CompanyFarmSetting.Deleted = revision.Deleted;
                
                Revision databaserevision = revision.ToDatabaseRevision(CompanyFarmSetting1.CompanyFarmSettingID, CompanyFarmSetting);

                // Save(Revision) calls no NewRevision, and SaveObject rethrows lookup errors,
                // which the catch below turns into a failed result.
                CompanyFarmSetting.Save(databaserevision);

                processRevisionResult.Success = true;
            }
            catch (Exception excp)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_CompanyFarmSetting_V1_Factory.ProcessRevision Failed: " + excp.ToString();
                _logger.LogError(excp.ToString()); 
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Queues the write instead of performing it; this method does not touch the database.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_CompanyFarmSetting_V1 CompanyFarmSetting1 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyFarmSetting_V1>(revision.ObjectData);

                CompanyFarmSetting_FastUpdate CompanyFarmSetting = new CompanyFarmSetting_FastUpdate();
                                CompanyFarmSetting.CompanyFarmSettingID = CompanyFarmSetting1.CompanyFarmSettingID;
                // For a delete revision these fields stay empty and 0, and because FastInsert2
                // uses INSERT OR REPLACE, those defaults overwrite the stored values when the
                // batch runs.
                if (!revision.Deleted)
                {
                CompanyFarmSetting.CompanyID = CompanyFarmSetting1.CompanyID;
                CompanyFarmSetting.FarmID = CompanyFarmSetting1.FarmID;
                CompanyFarmSetting.CompanySalesRegionID = CompanyFarmSetting1.CompanySalesRegionID;
                CompanyFarmSetting.FarmNumber = CompanyFarmSetting1.FarmNumber;
                }
            
                CompanyFarmSetting.Deleted = revision.Deleted;
                
                Revision_FastUpdate revision_fastupdate = revision.ToDatabaseRevisionFast(CompanyFarmSetting1.CompanyFarmSettingID, CompanyFarmSetting.TableName);

                // The row is added before its revision record, so the two go into the list as a
                // pair in that order.
                FastUpdates.Add(CompanyFarmSetting);
                FastUpdates.Add(revision_fastupdate);


                processRevisionResult.Success = true;
            }
            catch (Exception excp)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_CompanyFarmSetting_V1_Factory.ProcessRevision Failed: " + excp.ToString();
                _logger.LogError(excp.ToString()); 
            }
            return processRevisionResult;
        }

    }

    [Attribute_SyncObjectName_Received("companyfarmsetting")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CompanyFarmSetting_Factory:IObj_Factory
    {
        private Obj_CompanyFarmSetting_V1_Factory _Obj_CompanyFarmSetting_V1_Factory;
        public Obj_CompanyFarmSetting_Factory(Obj_CompanyFarmSetting_V1_Factory obj_CompanyFarmSetting_V1_Factory)
        {
            _Obj_CompanyFarmSetting_V1_Factory = obj_CompanyFarmSetting_V1_Factory;
        }

        /// <summary>
        /// Routes every received revision to the batched overload, so the caller's list collects
        /// the writes.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision,ClientDeviceUser clientDeviceUser,ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {            
            return _Obj_CompanyFarmSetting_V1_Factory.ProcessRevision(revision,clientDeviceUser,ref FastUpdates);               
        }                               

    }
}
