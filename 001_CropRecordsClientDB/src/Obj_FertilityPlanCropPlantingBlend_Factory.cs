/*
 * Applies incoming fertility plan crop planting blend revisions received by sync. The top-level
 * factory sends revisions with ObjectVersion 1 to the V1 factory and every other version to the V2
 * factory, always through the overload that queues work in FastUpdates. Each version factory
 * deserializes the revision's JSON into its schema and copies the fields onto a blend. It then
 * either saves a fully loaded blend with a database revision, or appends a FastUpdate row plus a
 * Revision_FastUpdate for bulk writing. Failures never leave ProcessRevision as exceptions; they
 * come back as Success false with the exception text.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilityplancropplantingblend")]
    [SRDISingleton]
    class Obj_FertilityPlanCropPlantingBlend_Factory : IObj_Factory
    {
        private Obj_FertilityPlanCropPlantingBlend_V1_Factory _Obj_FertilityPlanCropPlantingBlend_V1_Factory;
        private Obj_FertilityPlanCropPlantingBlend_V2_Factory _Obj_FertilityPlanCropPlantingBlend_V2_Factory;

        /// <summary>
        /// Both version factories are supplied by the caller and kept for the object's lifetime.
        /// </summary>
        public Obj_FertilityPlanCropPlantingBlend_Factory(Obj_FertilityPlanCropPlantingBlend_V1_Factory obj_FertilityPlanCropPlantingBlend_V1_Factory, Obj_FertilityPlanCropPlantingBlend_V2_Factory obj_FertilityPlanCropPlantingBlend_V2_Factory)
        {
            this._Obj_FertilityPlanCropPlantingBlend_V1_Factory = obj_FertilityPlanCropPlantingBlend_V1_Factory;
            this._Obj_FertilityPlanCropPlantingBlend_V2_Factory = obj_FertilityPlanCropPlantingBlend_V2_Factory;

        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // Any version other than 1, such as 2 or a later number, goes to the V2 factory and is
            // parsed with the V2 schema.
            if (revision.ObjectVersion == 1)
            {
                return _Obj_FertilityPlanCropPlantingBlend_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return _Obj_FertilityPlanCropPlantingBlend_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [SRDISingleton]
    class Obj_FertilityPlanCropPlantingBlend_V1_Factory
    {
        /// <summary>
        /// Loads the existing blend by the payload's ID, overwrites it with the V1 fields and saves
        /// it with a database revision built from the incoming one. The V1 schema carries no
        /// FertilizerID or ApplicationPeriod, so those keep whatever the loaded row held.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
            try
            {
                // A null ObjectData or malformed JSON throws here and is reported through the
                // catch. A JSON null yields a null schema, which then fails at the first field
                // access.
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V1 schema = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V1>(revision.ObjectData);

                FertilityPlanCropPlantingBlend fertilityplancropplantingblend = new FertilityPlanCropPlantingBlend(revision.DBInfo, schema.FertilityPlanCropPlantingBlendID);
                fertilityplancropplantingblend.BlendID = schema.BlendID;
                double tempRate = 0;
                // NumberStyles.Float with the invariant culture accepts forms like "12.5" or "1e3"
                // (1000) but not "12,5" or "1,000". When parsing fails, Rate keeps its loaded
                // value instead of becoming 0.
                if (double.TryParse(schema.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out tempRate))
                {
                    fertilityplancropplantingblend.Rate = tempRate;
                }

                fertilityplancropplantingblend.RateUnit = schema.RateUnit;
                fertilityplancropplantingblend.SortOrder = schema.SortOrder;
                fertilityplancropplantingblend.FertilityPlanCropPlantingID = schema.FertilityPlanCropPlantingID;
                // The ID is assigned again from the payload, so the saved row uses the payload's
                // ID even when loading found nothing.
                fertilityplancropplantingblend.FertilityPlanCropPlantingBlendID = schema.FertilityPlanCropPlantingBlendID;

                double tempTotalQuantityOfProduct = 0;
                if (double.TryParse(schema.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out tempTotalQuantityOfProduct))
                {
                    fertilityplancropplantingblend.TotalQuantityOfProduct = tempTotalQuantityOfProduct;
                }

                fertilityplancropplantingblend.TotalQuantityUnit = schema.TotalQuantityUnit;
                // Deletion comes from the revision itself, not from the payload.
                fertilityplancropplantingblend.Deleted = revision.Deleted;

                Revision dbRev = revision.ToDatabaseRevision(schema.FertilityPlanCropPlantingBlendID, fertilityplancropplantingblend);
                fertilityplancropplantingblend.Save(dbRev);
                retVal.Success = true;
            }
            catch (Exception ex)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_FertilityPlanCropPlantingBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Builds a FastUpdate row from the payload without reading the database. Fields absent
        /// from V1, and numbers that fail to parse, keep the FastUpdate object's defaults. The row
        /// is appended before its revision record, and nothing is written to the database by this
        /// method.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V1 schema = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V1>(revision.ObjectData);

                FertilityPlanCropPlantingBlend_FastUpdate fertilityplancropplantingblend = new FertilityPlanCropPlantingBlend_FastUpdate();
                fertilityplancropplantingblend.FertilityPlanCropPlantingBlendID = schema.FertilityPlanCropPlantingBlendID;
                fertilityplancropplantingblend.BlendID = schema.BlendID;
                double tempRate = 0;
                if (double.TryParse(schema.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out tempRate))
                {
                    fertilityplancropplantingblend.Rate = tempRate;
                }

                fertilityplancropplantingblend.RateUnit = schema.RateUnit;
                fertilityplancropplantingblend.SortOrder = schema.SortOrder;
                fertilityplancropplantingblend.FertilityPlanCropPlantingID = schema.FertilityPlanCropPlantingID;
                double tempTotalQuantityOfProduct = 0;
                if (double.TryParse(schema.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out tempTotalQuantityOfProduct))
                {
                    fertilityplancropplantingblend.TotalQuantityOfProduct = tempTotalQuantityOfProduct;
                }

                fertilityplancropplantingblend.TotalQuantityUnit = schema.TotalQuantityUnit;
                fertilityplancropplantingblend.Deleted = revision.Deleted;

                // The revision record is tied to the row by the payload's ID and by the
                // FastUpdate's table name.
                Revision_FastUpdate dbRev = revision.ToDatabaseRevisionFast(schema.FertilityPlanCropPlantingBlendID, fertilityplancropplantingblend.TableName);
                FastUpdates.Add(fertilityplancropplantingblend);
                FastUpdates.Add(dbRev);

                retVal.Success = true;
            }
            catch (Exception ex)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_FertilityPlanCropPlantingBlend_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retVal;
        }
    }

    [SRDISingleton]
    class Obj_FertilityPlanCropPlantingBlend_V2_Factory
    {
        /// <summary>
        /// Same as the V1 save path, except that the V2 schema also supplies FertilizerID and
        /// ApplicationPeriod, so both are taken from the payload instead of the loaded row.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V2 schema = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V2>(revision.ObjectData);

                FertilityPlanCropPlantingBlend fertilityplancropplantingblend = new FertilityPlanCropPlantingBlend(revision.DBInfo, schema.FertilityPlanCropPlantingBlendID);
                fertilityplancropplantingblend.BlendID = schema.BlendID;
                // Both BlendID and FertilizerID are copied as given;
                // FertilityPlanCropPlantingBlend_Manager later looks up the Blend first whenever
                // BlendID is non-empty.
                fertilityplancropplantingblend.FertilizerID  = schema.FertilizerID;
                fertilityplancropplantingblend.ApplicationPeriod = schema.ApplicationPeriod;
                double tempRate = 0;
                if (double.TryParse(schema.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out tempRate))
                {
                    fertilityplancropplantingblend.Rate = tempRate;
                }

                fertilityplancropplantingblend.RateUnit = schema.RateUnit;
                fertilityplancropplantingblend.SortOrder = schema.SortOrder;
                fertilityplancropplantingblend.FertilityPlanCropPlantingID = schema.FertilityPlanCropPlantingID;
                fertilityplancropplantingblend.FertilityPlanCropPlantingBlendID = schema.FertilityPlanCropPlantingBlendID;

                double tempTotalQuantityOfProduct = 0;
                if (double.TryParse(schema.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out tempTotalQuantityOfProduct))
                {
                    fertilityplancropplantingblend.TotalQuantityOfProduct = tempTotalQuantityOfProduct;
                }

                fertilityplancropplantingblend.TotalQuantityUnit = schema.TotalQuantityUnit;
                fertilityplancropplantingblend.Deleted = revision.Deleted;

                Revision dbRev = revision.ToDatabaseRevision(schema.FertilityPlanCropPlantingBlendID, fertilityplancropplantingblend);
                fertilityplancropplantingblend.Save(dbRev);
                retVal.Success = true;
            }
            catch (Exception ex)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_FertilityPlanCropPlantingBlend_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Queued V2 variant: sets the same fields as the V2 save path on a FastUpdate row, then
        /// appends the row and its revision record, in that order.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V2 schema = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V2>(revision.ObjectData);

                FertilityPlanCropPlantingBlend_FastUpdate fertilityplancropplantingblend = new FertilityPlanCropPlantingBlend_FastUpdate();
                fertilityplancropplantingblend.FertilityPlanCropPlantingBlendID = schema.FertilityPlanCropPlantingBlendID;
                fertilityplancropplantingblend.BlendID = schema.BlendID;
                fertilityplancropplantingblend.FertilizerID = schema.FertilizerID;
                fertilityplancropplantingblend.ApplicationPeriod = schema.ApplicationPeriod;
                double tempRate = 0;
                if (double.TryParse(schema.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out tempRate))
                {
                    fertilityplancropplantingblend.Rate = tempRate;
                }

                fertilityplancropplantingblend.RateUnit = schema.RateUnit;
                fertilityplancropplantingblend.SortOrder = schema.SortOrder;
                fertilityplancropplantingblend.FertilityPlanCropPlantingID = schema.FertilityPlanCropPlantingID;
                double tempTotalQuantityOfProduct = 0;
                if (double.TryParse(schema.TotalQuantityOfProduct, NumberStyles.Float, CultureInfo.InvariantCulture, out tempTotalQuantityOfProduct))
                {
                    fertilityplancropplantingblend.TotalQuantityOfProduct = tempTotalQuantityOfProduct;
                }

                fertilityplancropplantingblend.TotalQuantityUnit = schema.TotalQuantityUnit;
                // As in every path here, the deleted state comes from the revision rather than the
                // payload.
                fertilityplancropplantingblend.Deleted = revision.Deleted;

                Revision_FastUpdate dbRev = revision.ToDatabaseRevisionFast(schema.FertilityPlanCropPlantingBlendID, fertilityplancropplantingblend.TableName);
                FastUpdates.Add(fertilityplancropplantingblend);
                FastUpdates.Add(dbRev);
                retVal.Success = true;
            }
            catch (Exception ex)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_FertilityPlanCropPlantingBlend_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return retVal;
        }
    }
}
