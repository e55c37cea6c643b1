/*
 * Turns a version 1 product mix product revision, whose ObjectData is JSON, into a
 * productmixproducts row. The first overload loads any existing ProductMixProduct by ID, copies
 * the JSON fields onto it and saves it at once. The second overload writes nothing itself. It
 * fills a ProductMixProduct_FastUpdate, whose FastInsert2 uses INSERT OR REPLACE, and appends it
 * and its Revision_FastUpdate to the caller's list. Both overloads report failure through
 * ProcessRevisionResult rather than throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_ProductMixProduct_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_ProductMixProduct_V1 obj_productmixproduct = JsonConvert.DeserializeObject<Obj_ProductMixProduct_V1>(revision.ObjectData);
                // The constructor runs Load. If no row has this ID, Load calls Clear, which sets
                // ProductMixProductID to Guid.Empty until it is reassigned below. That
                // reassignment lets Save insert under the sent ID instead of generating a new
                // Guid.
                ProductMixProduct productmixproduct = new ProductMixProduct(revision.DBInfo, obj_productmixproduct.ProductMixProductID);

                productmixproduct.HerbicideName = obj_productmixproduct.Herbicide;

                productmixproduct.HerbicideGroup = obj_productmixproduct.HerbicideGroup;

                productmixproduct.HerbicideID = obj_productmixproduct.HerbicideID;

                productmixproduct.HoursRainFast = obj_productmixproduct.HoursRainfast;

                productmixproduct.Notes = obj_productmixproduct.Notes;

                productmixproduct.Rate = obj_productmixproduct.Rate;

                productmixproduct.RateType = obj_productmixproduct.RateType;

                productmixproduct.SortOrder = obj_productmixproduct.SortOrder;

                productmixproduct.ProductMixID = obj_productmixproduct.ProductMixID;

                productmixproduct.ProductMixProductID = obj_productmixproduct.ProductMixProductID;

                // Deleted comes from the revision, not the JSON, so a deletion revision is stored
                // through the normal save with deleted=1.
                productmixproduct.Deleted = revision.Deleted;
				
                Revision revisionToSave = revision.ToDatabaseRevision(obj_productmixproduct.ProductMixProductID, productmixproduct);
                // Save(Revision) calls SaveObject(false), so no new local revision is recorded.
                // Update or insert is chosen by whether the ID already has a row.
                productmixproduct.Save(revisionToSave);
                result.Success = true;
            }
            catch (System.Exception ex)
            {
                result.Success = false;
                // Every exception lands here, from a JSON parse error or a null deserialized
                // object to a database error. ex.ToString() keeps the exception type and stack
                // trace in the message.
                result.ErrorMessage = "Obj_ProductMixProduct_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_ProductMixProduct_V1 obj_productmixproduct = JsonConvert.DeserializeObject<Obj_ProductMixProduct_V1>(revision.ObjectData);
                // Nothing is loaded from the database, so every value comes from the JSON or the
                // revision.
                ProductMixProduct_FastUpdate productmixproduct = new ProductMixProduct_FastUpdate();

                productmixproduct.ProductMixProductID = obj_productmixproduct.ProductMixProductID;

                productmixproduct.Herbicide = obj_productmixproduct.Herbicide;

                productmixproduct.HerbicideGroup = obj_productmixproduct.HerbicideGroup;

                productmixproduct.HerbicideID = obj_productmixproduct.HerbicideID;

                productmixproduct.HoursRainFast = obj_productmixproduct.HoursRainfast;

                productmixproduct.Notes = obj_productmixproduct.Notes;

                productmixproduct.Rate = obj_productmixproduct.Rate;

                productmixproduct.RateType = obj_productmixproduct.RateType;

                productmixproduct.SortOrder = obj_productmixproduct.SortOrder;

                productmixproduct.ProductMixID = obj_productmixproduct.ProductMixID;

                productmixproduct.Deleted = revision.Deleted;


                // The row is appended before its revision. The database is only written later,
                // when the list is processed.
                Revision_FastUpdate revisionToSave = revision.ToDatabaseRevisionFast(obj_productmixproduct.ProductMixProductID, productmixproduct.TableName);

                FastUpdates.Add(productmixproduct);

                FastUpdates.Add(revisionToSave);

                result.Success = true;
            }
            catch (System.Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_ProductMixProduct_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
