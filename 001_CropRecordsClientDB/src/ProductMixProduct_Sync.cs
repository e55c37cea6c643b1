using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Registers this sync class under the plural table name, used for outgoing revisions.
    /// </summary>
    [Attribute_SyncObjectName_Revision("productmixproducts")]
    public class ProductMixProduct_Sync : IObj_Sync
    {
        public ProductMixProduct_Sync()
        {
            this.ObjectName = "productmixproduct";
            this.ObjectNamePlural = "productmixproducts";
            this.LatestVersion = 1;
        }
        /// <summary>
        /// The row is loaded by the revision's RowID. The ID is then assigned again so that it is
        /// set even when the load fails and clears the object.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            ProductMixProduct productmixproduct = new ProductMixProduct(revision.DBInfo, revision.RowID);
            productmixproduct.ProductMixProductID = revision.RowID;
            return this.ToSyncObject(productmixproduct, revision);
        }

        public object ToSyncObject(ProductMixProduct productmixproduct, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_ProductMixProduct_V1 obj_productmixproduct = new Obj_ProductMixProduct_V1();
                obj_productmixproduct.ProductMixProductID = productmixproduct.ProductMixProductID;
                // Only add other fields if this db instance is not deleted
                // AND
                // Only add if the revision is also not deleted
                // This covers the case where this one is deleted, but we still need to 
                // push new updates to the deleted product mix product incase the other
                // products report the row as missing.
                if (!productmixproduct.Deleted && !revision.Deleted)
                {
                    obj_productmixproduct.HerbicideID = productmixproduct.HerbicideID;
                    obj_productmixproduct.Herbicide = productmixproduct.HerbicideName;
                    obj_productmixproduct.HerbicideGroup = productmixproduct.HerbicideGroup;
                    obj_productmixproduct.HoursRainfast = productmixproduct.HoursRainFast;
                    obj_productmixproduct.Notes = productmixproduct.Notes;
                    obj_productmixproduct.Rate = productmixproduct.Rate;
                    obj_productmixproduct.RateType = productmixproduct.RateType;
                    obj_productmixproduct.SortOrder = productmixproduct.SortOrder;
                    obj_productmixproduct.ProductMixID = productmixproduct.ProductMixID;

                }
                ret = obj_productmixproduct;
            }
            catch
            {
                //Ignore Any Exception
            }

            return ret;
        }
    }
}
