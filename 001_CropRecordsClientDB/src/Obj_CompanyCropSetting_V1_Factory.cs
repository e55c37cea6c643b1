/*
 * Applies one received version 1 company crop setting revision, either by saving straight to the
 * database or by queuing rows for a later batch write. Both paths deserialize the JSON payload and
 * take the id from it. They copy the data fields only when the revision is not a delete and set
 * Deleted from the revision. Failures, including bad JSON, are logged and returned in
 * ProcessRevisionResult rather than thrown.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanyCropSetting_V1_Factory
    {

        private ILogger<Obj_CompanyCropSetting_V1_Factory> _logger;
        public Obj_CompanyCropSetting_V1_Factory(ILogger<Obj_CompanyCropSetting_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Loads the existing row first, so a delete keeps the stored values and only flips
        /// Deleted. Save(newrevision) then records no extra revision, and the write raises an
        /// Update or Create event rather than Destroy.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CompanyCropSetting_V1 output = JsonConvert.DeserializeObject<Obj_CompanyCropSetting_V1>(revision.ObjectData);

                CompanyCropSetting companycropsetting = new CompanyCropSetting(revision.DBInfo, output.CompanyCropSettingID);
                // Reassigned because the constructor's Load clears the id when the row does not
                // exist yet, which would make Save generate a different id.
                companycropsetting.CompanyCropSettingID = output.CompanyCropSettingID;
                if (revision.Deleted == false)
                {
                    companycropsetting.CompanyID = output.CompanyID;
                    companycropsetting.CropID = output.CropID;
                    companycropsetting.VRShortName = output.VRShortName;
                    companycropsetting.VRFertLimitGroup = output.VRFertLimitGroup;
                    companycropsetting.VRPrescFileShortName = output.VRPrescFileShortName;
                    companycropsetting.Favorite = output.Favorite;
                }
                companycropsetting.Deleted = revision.Deleted;
                Revision newrevision = revision.ToDatabaseRevision(output.CompanyCropSettingID, companycropsetting);

                companycropsetting.Save(newrevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyCropSetting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }


        /// <summary>
        /// Writes nothing itself: it appends the row and then its revision to FastUpdates, in that
        /// order, for the caller to execute later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CompanyCropSetting_V1 output = JsonConvert.DeserializeObject<Obj_CompanyCropSetting_V1>(revision.ObjectData);

                CompanyCropSetting_FastUpdate baserow = new CompanyCropSetting_FastUpdate();
                baserow.CompanyCropSettingID = output.CompanyCropSettingID;
                // On a delete, the other fields keep their defaults, empty Guids and strings, and
                // FastInsert2 will write those over any existing values.
                if (revision.Deleted == false)
                {
                    baserow.CompanyID = output.CompanyID;
                    baserow.CropID = output.CropID;
                    baserow.VRShortName = output.VRShortName;
                    baserow.VRFertLimitGroup = output.VRFertLimitGroup;
                    baserow.VRPrescFileShortName = output.VRPrescFileShortName;
                    baserow.Favorite = output.Favorite;
                }
                baserow.Deleted = revision.Deleted;
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(output.CompanyCropSettingID, baserow.TableName);

                FastUpdates.Add(baserow);
                FastUpdates.Add(rev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyCropSetting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }



    }
}
