/*
 * Applies a version 1 product mix revision, whose ObjectData is JSON, to the productmixes data.
 * The first overload loads any existing ProductMix, overwrites its fields and saves it at once.
 * The second overload only builds a ProductMix_FastUpdate and appends it, followed by its
 * Revision_FastUpdate, to the caller's list. Errors are caught and returned in
 * ProcessRevisionResult.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_ProductMix_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_ProductMix_V1 obj_productmix = JsonConvert.DeserializeObject<Obj_ProductMix_V1>(revision.ObjectData);
                // Loading by ID first lets an existing mix be updated in place. The ID is then set
                // again from the JSON, so a mix that was not found keeps the sent ID.
                ProductMix productmix = new ProductMix(revision.DBInfo, obj_productmix.ProductMixID);

                productmix.ProductMixID = obj_productmix.ProductMixID;

                productmix.SortOrder = obj_productmix.SortOrder;

                productmix.CompanyID = obj_productmix.CompanyID;

                productmix.Description = obj_productmix.Description;

                productmix.CropID = obj_productmix.CropID;

                productmix.CropVarietyID = obj_productmix.CropVarietyID;

                // Deleted is taken from the revision, so a deletion arrives as a normal save with
                // the flag set.
                productmix.Deleted = revision.Deleted;
				
				Revision revisionToSave = revision.ToDatabaseRevision(obj_productmix.ProductMixID, productmix);
                // This overload saves without asking the row to record another revision.
                productmix.Save(revisionToSave);
                result.Success = true;
            }
            catch (System.Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_ProductMix_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_ProductMix_V1 obj_productmix = JsonConvert.DeserializeObject<Obj_ProductMix_V1>(revision.ObjectData);

                // Nothing is loaded here, so every column value comes from the JSON or the
                // revision.
                ProductMix_FastUpdate productmix = new ProductMix_FastUpdate();

                productmix.ProductMixID = obj_productmix.ProductMixID;

                productmix.SortOrder = obj_productmix.SortOrder;

                productmix.CompanyID = obj_productmix.CompanyID;

                productmix.Description = obj_productmix.Description;

                productmix.CropID = obj_productmix.CropID;

                productmix.CropVarietyID = obj_productmix.CropVarietyID;

                productmix.Deleted = revision.Deleted;

                Revision_FastUpdate revisionToSave = revision.ToDatabaseRevisionFast(obj_productmix.ProductMixID, productmix.TableName);
                // The row is queued ahead of its revision record.
                FastUpdates.Add(productmix);

                FastUpdates.Add(revisionToSave);
                result.Success = true;
            }
            catch (System.Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_ProductMix_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
