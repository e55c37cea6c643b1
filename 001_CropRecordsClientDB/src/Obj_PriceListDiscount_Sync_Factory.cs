/*
 * Applies received price list discount revisions. The outer factory forwards to the version 1
 * factory in amo, which deserializes the JSON payload. One overload loads any existing
 * PriceListDiscount, overwrites its fields and saves it through the object's own save path. The
 * other builds a PriceListDiscount_FastUpdate and appends it, with its revision record, to a
 * caller-owned list. Both catch any exception and report it in the result instead of throwing.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("pricelistdiscount")]
    [SRDISingleton]
    class Obj_PriceListDiscount_Factory : IObj_Factory
    {
        private Obj_PriceListDiscount_V1_Factory amo; //Singleton Will Be Automatically injected

        public Obj_PriceListDiscount_Factory(Obj_PriceListDiscount_V1_Factory obj_PriceListDiscount_V1_Factory)
        {
            amo = obj_PriceListDiscount_V1_Factory;
        }

        /// <summary>
        /// Only the list-based overload is reached from here, so rows are queued rather than
        /// written.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return amo.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_PriceListDiscount_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_PriceListDiscount_V1 sync = JsonConvert.DeserializeObject<Obj_PriceListDiscount_V1>(revision.ObjectData);
                // Constructing with the ID loads any stored row first. If none exists, Load clears
                // the object and its ID is then restored on the next line before the payload
                // fields are applied.
                PriceListDiscount pricelistdiscount = new PriceListDiscount(revision.DBInfo, sync.PriceListDiscountID);
                pricelistdiscount.PriceListDiscountID = sync.PriceListDiscountID;
                pricelistdiscount.PriceListID = sync.PriceListID;
                pricelistdiscount.RangeMin = sync.RangeMin;
                pricelistdiscount.RangeMax = sync.RangeMax;
                pricelistdiscount.RangeUnits = sync.RangeUnits;
                pricelistdiscount.Discount = sync.Discount;
                pricelistdiscount.Active = sync.Active;
                pricelistdiscount.Description = sync.Description;
                pricelistdiscount.DiscountGroup = sync.DiscountGroup;
                // The deletion state comes from the revision, not from the payload.
                pricelistdiscount.Deleted = revision.Deleted;
                Revision pricelistdiscount_Revision = revision.ToDatabaseRevision(sync.PriceListDiscountID, pricelistdiscount);
                // Save(Revision) calls SaveObject with AddRevision false, so NewRevision is not
                // called for a change that arrived through sync.
                pricelistdiscount.Save(pricelistdiscount_Revision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // ErrorMessage keeps the full exception text, including the exception type and
                // stack trace.
                result.ErrorMessage = "Obj_PriceListDiscount_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_PriceListDiscount_V1 sync = JsonConvert.DeserializeObject<Obj_PriceListDiscount_V1>(revision.ObjectData);
                // Unlike the other overload, nothing is loaded from the database; every field
                // comes from the payload or the revision.
                PriceListDiscount_FastUpdate pricelistdiscount = new PriceListDiscount_FastUpdate();
                pricelistdiscount.PriceListID = sync.PriceListID;
                pricelistdiscount.PriceListDiscountID = sync.PriceListDiscountID;
                pricelistdiscount.RangeMin = sync.RangeMin;
                pricelistdiscount.RangeMax = sync.RangeMax;
                pricelistdiscount.RangeUnits = sync.RangeUnits;
                pricelistdiscount.Discount = sync.Discount;
                pricelistdiscount.Active = sync.Active;
                pricelistdiscount.Description = sync.Description;
                pricelistdiscount.DiscountGroup = sync.DiscountGroup;
                pricelistdiscount.Deleted = revision.Deleted;
                // The revision record takes the row's TableName, pricelistdiscounts by default.
                Revision_FastUpdate pricelistdiscount_Revision = revision.ToDatabaseRevisionFast(sync.PriceListDiscountID,pricelistdiscount.TableName);
                FastUpdates.Add(pricelistdiscount);
                FastUpdates.Add(pricelistdiscount_Revision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_PriceListDiscount_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
