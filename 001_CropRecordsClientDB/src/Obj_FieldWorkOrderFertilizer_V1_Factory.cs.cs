/*
 * Applies a received version-1 field-work-order fertilizer revision by parsing its JSON payload
 * into row values. One overload loads the existing row, overwrites its fields and saves it at
 * once. The other builds an unsaved FastUpdate row and appends it, with its revision, to a
 * caller's list. Both report failure through ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldWorkOrderFertilizer_V1_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnval = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FieldWorkOrderFertilizer_V1 objData = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldWorkOrderFertilizer_V1>(revision.ObjectData);
                // Constructing with the ID loads any stored row, so a number that fails to parse
                // keeps the stored value. For an unknown ID the load clears the object, and the ID
                // is set back below so Save inserts under the sent ID rather than a new Guid.
                FieldWorkOrderFertilizer fieldworkorderfertilizer = new FieldWorkOrderFertilizer(revision.DBInfo, objData.FieldWorkOrderFertilizerID);
                fieldworkorderfertilizer.FertilizerID = objData.FertilizerID;
                Double tempDouble = 0;
                // NumberStyles.Float with the invariant culture accepts a sign, a decimal point
                // and an exponent but no group separators. For example, "1.5e2" gives 150, while
                // "1,5" fails and leaves the rate as it was.
                if (Double.TryParse(objData.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out tempDouble))
                {
                    fieldworkorderfertilizer.Rate = tempDouble;
                }
                fieldworkorderfertilizer.RateUnit = objData.RateUnit;
                fieldworkorderfertilizer.SortOrder = objData.SortOrder;
                fieldworkorderfertilizer.FieldWorkOrderID = objData.FieldWorkOrderID;
                fieldworkorderfertilizer.FieldWorkOrderFertilizerID = objData.FieldWorkOrderFertilizerID;
				if (Double.TryParse(objData.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out tempDouble))
				{
                    fieldworkorderfertilizer.TotalQuantityOfProduct = tempDouble;
                }
                fieldworkorderfertilizer.TotalQuantityUnit = objData.TotalQuantityUnit;
                // The deleted flag comes from the revision, not from the payload.
                fieldworkorderfertilizer.Deleted = revision.Deleted;
                Revision databaseRevision = revision.ToDatabaseRevision(objData.FieldWorkOrderFertilizerID, fieldworkorderfertilizer);
                // Save(Revision) writes the row without calling NewRevision.
                fieldworkorderfertilizer.Save(databaseRevision);
                returnval.Success = true;
            }
            catch (System.Exception ex)
            {
                returnval.Success = false;
                returnval.ErrorMessage = "Obj_FieldWorkOrderFertilizer_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return returnval;
        }

        /// <summary>
        /// Does no database reads or writes. Because the FastUpdate object is new, a number that
        /// fails to parse stays 0. The row is appended before its revision, and this method stores
        /// neither one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,
            ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnval = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FieldWorkOrderFertilizer_V1 objData =
                    JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldWorkOrderFertilizer_V1>(revision.ObjectData);
                FieldWorkOrderFertilizer_FastUpdate fieldworkorderfertilizer = new FieldWorkOrderFertilizer_FastUpdate();
                fieldworkorderfertilizer.FieldWorkOrderFertilizerID = objData.FieldWorkOrderFertilizerID;

                fieldworkorderfertilizer.FertilizerID = objData.FertilizerID;
                Double tempDouble = 0;
                if (Double.TryParse(objData.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out tempDouble))
                {
                    fieldworkorderfertilizer.Rate = tempDouble;
                }
                fieldworkorderfertilizer.RateUnit = objData.RateUnit;
                fieldworkorderfertilizer.SortOrder = objData.SortOrder;
                fieldworkorderfertilizer.FieldWorkOrderID = objData.FieldWorkOrderID;
                if (Double.TryParse(objData.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out tempDouble))
                {
                    fieldworkorderfertilizer.TotalQuantityOfProduct = tempDouble;
                }
                fieldworkorderfertilizer.TotalQuantityUnit = objData.TotalQuantityUnit;

                fieldworkorderfertilizer.Deleted = revision.Deleted;
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(objData.FieldWorkOrderFertilizerID, fieldworkorderfertilizer.TableName);
                FastUpdates.Add(fieldworkorderfertilizer);
                FastUpdates.Add(databaseRevision);

                returnval.Success = true;
            }
            catch (System.Exception ex)
            {
                returnval.Success = false;
                returnval.ErrorMessage = "Obj_FieldWorkOrderFertilizer_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return returnval;
        }




    }
}
