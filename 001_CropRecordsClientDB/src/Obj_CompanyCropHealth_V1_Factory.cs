/*
 * Applies received company crop health revisions, following the same two-path pattern as the
 * contact role factory. The JSON payload is copied onto a CompanyCropHealth that is saved at once,
 * or onto a CompanyCropHealth_FastUpdate that is queued with its revision. SortOrder arrives as a
 * string and is parsed back to Int64. The deleted flag is taken from the revision.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanyCropHealth_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CompanyCropHealth_V1 obj = JsonConvert.DeserializeObject<Obj_CompanyCropHealth_V1>(revision.ObjectData);
                // The constructor runs Load. The received values then overwrite what was loaded,
                // and Save decides between insert and update by its own lookup.
                CompanyCropHealth cch = new CompanyCropHealth(revision.DBInfo, obj.CompanyCropHealthID);
                cch.CompanyCropHealthID = obj.CompanyCropHealthID;
                Int64 SortOrder = 0;
                // A string that fails to parse leaves 0. For example, "12345" gives 12345, while
                // null or "abc" gives 0.
                Int64.TryParse(obj.SortOrder, out SortOrder);
                cch.SortOrder = SortOrder;
                cch.CompanyID = obj.CompanyID;
                cch.CropHealthName = obj.CropHealthName;
                cch.Deleted = revision.Deleted;
                Revision dbrev = revision.ToDatabaseRevision(obj.CompanyCropHealthID, cch);
                // Save(Revision) calls SaveObject(false), so applying an incoming change adds no
                // further local revision beyond dbrev.
                cch.Save(dbrev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception, including a null payload or an empty id rejected by SaveObject,
                // is reported here instead of thrown.
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyCropHealth_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        /// <summary>
        /// Builds the same values without database access. The row and then its revision are
        /// appended to FastUpdates, and they are written later through FastInsert2.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CompanyCropHealth_V1 obj = JsonConvert.DeserializeObject<Obj_CompanyCropHealth_V1>(revision.ObjectData);
                CompanyCropHealth_FastUpdate cch = new CompanyCropHealth_FastUpdate();
                cch.CompanyCropHealthID = obj.CompanyCropHealthID;
                Int64 SortOrder = 0;
                Int64.TryParse(obj.SortOrder, out SortOrder);
                cch.SortOrder = SortOrder;
                cch.CompanyID = obj.CompanyID;
                cch.CropHealthName = obj.CropHealthName;
                cch.Deleted = revision.Deleted;
                // The revision uses the fast row's TableName, "companycrophealths", the same name
                // CompareTo sorts on.
                Revision_FastUpdate dbrev = revision.ToDatabaseRevisionFast(obj.CompanyCropHealthID, cch.TableName);
                FastUpdates.Add(cch);
                FastUpdates.Add(dbrev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyCropHealth_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
