/*
 * Applies incoming product-price sync revisions on the client. The routing factory is registered
 * under the received sync object name "productprice" and passes each revision to the version-1 or
 * version-2 factory, depending on the revision's object version. Each versioned factory
 * deserializes the revision's JSON payload into its DTO. It then copies the fields either onto a
 * ProductPrice row, which it saves at once, or onto a ProductPrice_FastUpdate row, which it
 * appends with a matching revision record to a list the caller owns. Versions 1 and 2 differ only
 * in that version 2 also carries ProductGroup. Exceptions inside the versioned factories are
 * caught and reported through ProcessRevisionResult.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using Scrutor;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds no state of its own beyond references to the two versioned factories passed to its
    /// constructor.
    /// </summary>
    [Attribute_SyncObjectName_Received("productprice")]
    [SRDISingleton]
    class Obj_ProductPrice_Factory : IObj_Factory
    {
        private Obj_ProductPrice_V1_Factory V1_Factory;
        private Obj_ProductPrice_V2_Factory V2_Factory;

        public Obj_ProductPrice_Factory(Obj_ProductPrice_V1_Factory obj_ProductPrice_V1_Factory, Obj_ProductPrice_V2_Factory obj_ProductPrice_V2_Factory)
        {
            this.V1_Factory = obj_ProductPrice_V1_Factory;
            this.V2_Factory = obj_ProductPrice_V2_Factory;
        }

        /// <summary>
        /// Only ObjectVersion 1 goes to the version-1 factory; every other value, including 0 or a
        /// future 3, is parsed as version 2. Both branches call the fast-update overload, so this
        /// route writes nothing to the database itself and instead appends rows to FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    /// <summary>
    /// Maps version-1 payloads, which have no ProductGroup, onto product-price rows.
    /// </summary>
    [SRDISingleton]
    class Obj_ProductPrice_V1_Factory
    {
        /// <summary>
        /// Direct-save path: loads the existing row by ID, overwrites it from the payload and saves
        /// it without generating a new local revision. Any exception is caught and reported as
        /// Success false with the full exception text. This includes malformed JSON, a payload that
        /// deserializes to null, and a database error.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            try
            {
                var ObjectData = JsonConvert.DeserializeObject<Obj_ProductPrice_V1>(revision.ObjectData);

                // The constructor loads the row if it exists. On a miss it clears the object,
                // which empties the ID, so ProductPriceID is assigned again below and SaveObject
                // then inserts under the incoming ID rather than generating a new one.
                ProductPrice trg = new ProductPrice(revision.DBInfo, ObjectData.ProductPriceID);

                double price = 0;
                // Price is assigned only when the text parses, so an unparseable price leaves the
                // loaded value in place (0 for a row that was not found).
                if (Double.TryParse(ObjectData.Price, out price)) { trg.Price = price; }
                // SpecifyKind relabels the payload date as UTC without shifting its clock value.
                trg.DateFrom = DateTime.SpecifyKind(ObjectData.DateFrom, DateTimeKind.Utc);
                trg.DateTo = DateTime.SpecifyKind(ObjectData.DateTo, DateTimeKind.Utc);
                trg.DateFromMode = ObjectData.DateFromMode;
                trg.DateToMode = ObjectData.DateToMode;
                trg.ProductID = ObjectData.ProductID;
                trg.PriceUnit = ObjectData.PriceUnit;
                trg.ProductPriceID = ObjectData.ProductPriceID;
                trg.PriceListID = ObjectData.PriceListID;
                trg.Description = ObjectData.Description;
                double discount = 0;
                // Unlike Price, Discount and ListPrice are always assigned: TryParse yields 0 on
                // failure, so empty or null text stores 0.0.
                Double.TryParse(ObjectData.Discount, out discount);
                trg.Discount = discount;
                double listprice = 0;
                Double.TryParse(ObjectData.ListPrice, out listprice);
                trg.ListPrice = listprice;
                trg.ProductCategory = ObjectData.ProductCategory;
                trg.CalculatePrice = ObjectData.CalculatePrice;

                trg.Deleted = revision.Deleted;
                // The revision record is built from the payload ID and the target row before
                // saving. Save(Revision) goes through SaveObject(false), so no extra local
                // revision is created for a change that arrived by sync.
                Revision db_revision = revision.ToDatabaseRevision(ObjectData.ProductPriceID, trg);
                
                trg.Save(db_revision);
                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_ProductPrice_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return r;
        }
        /// <summary>
        /// Deferred path used by the router: builds an in-memory fast-update row plus its revision
        /// record and appends both to FastUpdates, touching no database here. The list is mutated,
        /// not replaced. A failure before the two Add calls appends nothing, since they are the
        /// last steps in the try block.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            try
            {
                var ObjectData = JsonConvert.DeserializeObject<Obj_ProductPrice_V1>(revision.ObjectData);

                ProductPrice_FastUpdate trg = new ProductPrice_FastUpdate();

                double price = 0;
                // No existing row is loaded here, so an unparseable price leaves whatever value
                // the new fast-update object starts with.
                if (Double.TryParse(ObjectData.Price, out price)) { trg.Price = price; }
                trg.DateFrom = DateTime.SpecifyKind(ObjectData.DateFrom, DateTimeKind.Utc);
                trg.DateTo = DateTime.SpecifyKind(ObjectData.DateTo, DateTimeKind.Utc);
                trg.DateFromMode = ObjectData.DateFromMode;
                trg.DateToMode = ObjectData.DateToMode;
                trg.ProductID = ObjectData.ProductID;
                trg.PriceUnit = ObjectData.PriceUnit;
                trg.ProductPriceID = ObjectData.ProductPriceID;
                trg.PriceListID = ObjectData.PriceListID;
                trg.Description = ObjectData.Description;
                double discount = 0;
                Double.TryParse(ObjectData.Discount, out discount);
                trg.Discount = discount;
                double listprice = 0;
                Double.TryParse(ObjectData.ListPrice, out listprice);
                trg.ListPrice = listprice;
                trg.ProductCategory = ObjectData.ProductCategory;
                trg.CalculatePrice = ObjectData.CalculatePrice;

                trg.Deleted = revision.Deleted;
                // The revision record is keyed by the payload ID and by the fast-update row's
                // table name.
                Revision_FastUpdate db_revision = revision.ToDatabaseRevisionFast(ObjectData.ProductPriceID, trg.TableName);

                // The row is appended before its revision, so the two sit as an adjacent pair in
                // FastUpdates.
                FastUpdates.Add(trg);
                FastUpdates.Add(db_revision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_ProductPrice_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return r;
        }

    }

    /// <summary>
    /// Same mapping as the version-1 factory, with ProductGroup copied as well; the error text
    /// names V2 so failures from the two versions can be told apart.
    /// </summary>
    [SRDISingleton]
    class Obj_ProductPrice_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            try
            {
                var ObjectData = JsonConvert.DeserializeObject<Obj_ProductPrice_V2>(revision.ObjectData);

                ProductPrice trg = new ProductPrice(revision.DBInfo, ObjectData.ProductPriceID);

                double price = 0;
                if (Double.TryParse(ObjectData.Price, out price)) { trg.Price = price; }
                trg.DateFrom = DateTime.SpecifyKind(ObjectData.DateFrom, DateTimeKind.Utc);
                trg.DateTo = DateTime.SpecifyKind(ObjectData.DateTo, DateTimeKind.Utc);
                trg.DateFromMode = ObjectData.DateFromMode;
                trg.DateToMode = ObjectData.DateToMode;
                trg.ProductID = ObjectData.ProductID;
                trg.PriceUnit = ObjectData.PriceUnit;
                trg.ProductPriceID = ObjectData.ProductPriceID;
                trg.PriceListID = ObjectData.PriceListID;
                trg.Description = ObjectData.Description;
                double discount = 0;
                Double.TryParse(ObjectData.Discount, out discount);
                trg.Discount = discount;
                double listprice = 0;
                Double.TryParse(ObjectData.ListPrice, out listprice);
                trg.ListPrice = listprice;
                trg.ProductCategory = ObjectData.ProductCategory;
                trg.CalculatePrice = ObjectData.CalculatePrice;
                // ProductGroup is the only field version 2 adds.
                trg.ProductGroup = ObjectData.ProductGroup;

                trg.Deleted = revision.Deleted;
                Revision db_revision = revision.ToDatabaseRevision(ObjectData.ProductPriceID, trg);

                trg.Save(db_revision);
                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_ProductPrice_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return r;
        }
        /// <summary>
        /// Mirrors the version-1 fast-update path plus ProductGroup, with the same append order and
        /// failure behaviour.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            try
            {
                var ObjectData = JsonConvert.DeserializeObject<Obj_ProductPrice_V2>(revision.ObjectData);

                ProductPrice_FastUpdate trg = new ProductPrice_FastUpdate();

                double price = 0;
                if (Double.TryParse(ObjectData.Price, out price)) { trg.Price = price; }
                trg.DateFrom = DateTime.SpecifyKind(ObjectData.DateFrom, DateTimeKind.Utc);
                trg.DateTo = DateTime.SpecifyKind(ObjectData.DateTo, DateTimeKind.Utc);
                trg.DateFromMode = ObjectData.DateFromMode;
                trg.DateToMode = ObjectData.DateToMode;
                trg.ProductID = ObjectData.ProductID;
                trg.PriceUnit = ObjectData.PriceUnit;
                trg.ProductPriceID = ObjectData.ProductPriceID;
                trg.PriceListID = ObjectData.PriceListID;
                trg.Description = ObjectData.Description;
                double discount = 0;
                Double.TryParse(ObjectData.Discount, out discount);
                trg.Discount = discount;
                double listprice = 0;
                Double.TryParse(ObjectData.ListPrice, out listprice);
                trg.ListPrice = listprice;
                trg.ProductCategory = ObjectData.ProductCategory;
                trg.CalculatePrice = ObjectData.CalculatePrice;
                trg.ProductGroup = ObjectData.ProductGroup;

                trg.Deleted = revision.Deleted;
                Revision_FastUpdate db_revision = revision.ToDatabaseRevisionFast(ObjectData.ProductPriceID, trg.TableName);

                FastUpdates.Add(trg);
                FastUpdates.Add(db_revision);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_ProductPrice_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return r;
        }
    }
}
