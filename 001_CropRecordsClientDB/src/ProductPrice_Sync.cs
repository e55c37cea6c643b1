/*
 * Turns a product price revision into a version 2 sync object. GetSyncObject loads the
 * ProductPrice named by the revision's RowID and passes it to ToSyncObject. ToSyncObject copies
 * the fields into an Obj_ProductPrice_V2, converting numbers to text; for a deleted price or
 * revision only the ID is filled. If the copying throws, ToSyncObject returns null.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("productprices")]
    public class ProductPrice_Sync : IObj_Sync
    {
        public ProductPrice_Sync() {
            ObjectName = "productprice";
            ObjectNamePlural = "productprices";

            LatestVersion = 2;
        }
        protected override object GetSyncObject(Revision revision)
        {
            ProductPrice productprice = new ProductPrice(revision.DBInfo,revision.RowID);
            // Sets the ID from the revision so the payload carries RowID, whatever the load left
            // in the object.
            productprice.ProductPriceID = revision.RowID;
            return ToSyncObject(productprice, revision);
        }
        public object ToSyncObject(ProductPrice productprice, Revision revision)
        {
            object obj = null;
            try {
                var productpriceV2 = new Obj_ProductPrice_V2();
                productpriceV2.ProductPriceID = productprice.ProductPriceID;

                if ((!productprice.Deleted) && (!revision.Deleted))                    //could just send an empty object if it's deleted.
                {
                    // Both the price's and the revision's Deleted flags must be false to reach
                    // here. Price keeps at most two decimals and drops trailing zeros in the
                    // current culture: 3.456 becomes 3.46 and 2.0 becomes 2. Discount and
                    // ListPrice keep up to three decimals.
                    productpriceV2.Price = productprice.Price.ToString("0.##");
                    productpriceV2.DateFrom = productprice.DateFrom;
                    productpriceV2.DateTo = productprice.DateTo;
                    productpriceV2.ProductID = productprice.ProductID;
                    productpriceV2.PriceUnit = productprice.PriceUnit;
                    productpriceV2.ProductPriceID = productprice.ProductPriceID;
                    productpriceV2.PriceListID = productprice.PriceListID;
                    productpriceV2.Description = productprice.Description;
                    productpriceV2.Discount = productprice.Discount.ToString("0.###");
                    productpriceV2.ListPrice = productprice.ListPrice.ToString("0.###");
                    productpriceV2.ProductCategory = productprice.ProductCategory;
                    productpriceV2.CalculatePrice = productprice.CalculatePrice;
                    productpriceV2.DateFromMode = productprice.DateFromMode;
                    productpriceV2.DateToMode = productprice.DateToMode;
                    productpriceV2.ProductGroup = productprice.ProductGroup;
                }

                obj = productpriceV2;
            }
            catch {
                //do nothing
            }

            return obj;
        }
    }
}
