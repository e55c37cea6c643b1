/*
 * Builds the outgoing sync payload for a product mix revision. GetSyncObject loads the mix named
 * by the revision's RowID, and ToSyncObject copies it into Obj_ProductMix_V1, version 1 of the
 * format.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("productmixes")]
    public class ProductMix_Sync : IObj_Sync
    {
        public ProductMix_Sync()
        {
            ObjectName = "productmix";
            ObjectNamePlural = "productmixes";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            ProductMix productmix = new ProductMix(revision.DBInfo, revision.RowID);
            // The ID is set again from the revision, so the payload carries it even when the row
            // does not load.
            productmix.ProductMixID = revision.RowID;

            return ToSyncObject(productmix, revision);
        }
        public object ToSyncObject(ProductMix productmix, Revision revision)
        {
            object obj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_ProductMix_V1 sync_obj = new CropRecordsPCL.Sync.Obj_ProductMix_V1();
                sync_obj.ProductMixID = productmix.ProductMixID;

                // For a deleted mix or revision only the ID is sent, and the other fields keep
                // Obj_ProductMix_V1's defaults.
                if (productmix.Deleted == false && revision.Deleted == false)
                {
                    sync_obj.SortOrder = productmix.SortOrder;
                    sync_obj.CompanyID = productmix.CompanyID;

                    sync_obj.Description = productmix.Description;
                    sync_obj.CropID = productmix.CropID;
                    sync_obj.CropVarietyID = productmix.CropVarietyID;
                }
                obj = sync_obj;
            }
            catch { }
            // If building the payload throws, the exception is swallowed and null is returned.
            return obj;
        }
    }
}
