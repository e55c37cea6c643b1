/*
 * Applies a received version 1 field work order blend revision from its JSON data. The first
 * ProcessRevision loads the existing row, overwrites its fields and saves it with the revision
 * built from the received one. The second builds a FieldWorkOrderBlend_FastUpdate and its revision
 * fast update, then appends both to the caller's list for a later batch write. Both overloads
 * report failure through ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using CropRecordsPCL;
using System.Collections.Generic;
using System.Globalization;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_FieldWorkOrderBlend_V1_Factory
    {
        /// <summary>
        /// Saves through Save(Revision), which passes false, so no extra local revision is made
        /// besides the one from ToDatabaseRevision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {

                CropRecordsPCL.Sync.Obj_FieldWorkOrderBlend_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldWorkOrderBlend_V1>(revision.ObjectData);

                // Constructing with the id loads any existing row, so a field not overwritten
                // below, such as Rate when parsing fails, keeps its stored value; a missing row
                // leaves the fields cleared.
                FieldWorkOrderBlend fieldworkorderblend = new FieldWorkOrderBlend(revision.DBInfo, obj.FieldWorkOrderBlendID);
                fieldworkorderblend.BlendID = obj.BlendID;
                double Rate;
                // The sender writes Rate with the invariant culture, so it is read back with it.
                if (double.TryParse(obj.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out Rate))
                {
                    fieldworkorderblend.Rate = Rate;
                }

                fieldworkorderblend.RateUnit = obj.RateUnit;
                fieldworkorderblend.SortOrder = obj.SortOrder;
                fieldworkorderblend.FieldWorkOrderID = obj.FieldWorkOrderID;
                // Set again because Load clears the id when no row exists; without this line Save
                // would assign a new random id instead of the sender's.
                fieldworkorderblend.FieldWorkOrderBlendID = obj.FieldWorkOrderBlendID;
                double TotalQuantityOfProduct;
                if (double.TryParse(obj.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out TotalQuantityOfProduct))
                {
                    fieldworkorderblend.TotalQuantityOfProduct = TotalQuantityOfProduct;
                }

                fieldworkorderblend.TotalQuantityUnit = obj.TotalQuantityUnit;


                // The delete state comes from the revision, not from the object data.
                fieldworkorderblend.Deleted = revision.Deleted;


                Revision rev_fieldworkorderblend = revision.ToDatabaseRevision(obj.FieldWorkOrderBlendID, fieldworkorderblend);
                fieldworkorderblend.Save(rev_fieldworkorderblend);

                prr.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure, such as invalid JSON or a database error, becomes Success false
                // with the full exception text in ErrorMessage.
                prr.Success = false;
                prr.ErrorMessage = "Obj_FieldWorkOrderBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return prr;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {

                CropRecordsPCL.Sync.Obj_FieldWorkOrderBlend_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldWorkOrderBlend_V1>(revision.ObjectData);


                // Starts from constructor defaults, so a Rate or quantity that fails to parse is
                // written as 0.
                FieldWorkOrderBlend_FastUpdate fieldworkorderblend = new FieldWorkOrderBlend_FastUpdate();
                fieldworkorderblend.FieldWorkOrderBlendID = obj.FieldWorkOrderBlendID;
                fieldworkorderblend.BlendID = obj.BlendID;
                double Rate;
                if (double.TryParse(obj.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out Rate))
                {
                    fieldworkorderblend.Rate = Rate;
                }

                fieldworkorderblend.RateUnit = obj.RateUnit;
                fieldworkorderblend.SortOrder = obj.SortOrder;
                fieldworkorderblend.FieldWorkOrderID = obj.FieldWorkOrderID;
                double TotalQuantityOfProduct;
                if (double.TryParse(obj.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out TotalQuantityOfProduct))
                {
                    fieldworkorderblend.TotalQuantityOfProduct = TotalQuantityOfProduct;
                }

                fieldworkorderblend.TotalQuantityUnit = obj.TotalQuantityUnit;


                fieldworkorderblend.Deleted = revision.Deleted;

                Revision_FastUpdate rev_fieldworkorderblend = revision.ToDatabaseRevisionFast(obj.FieldWorkOrderBlendID, fieldworkorderblend.TableName);


                // The row and its revision are added as a pair; nothing is written until the
                // caller applies the list.
                FastUpdates.Add(fieldworkorderblend);
                FastUpdates.Add(rev_fieldworkorderblend);


                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_FieldWorkOrderBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return prr;
        }

        public Obj_FieldWorkOrderBlend_V1_Factory() { }
    }
}
