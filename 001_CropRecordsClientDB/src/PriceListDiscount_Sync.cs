/*
 * Builds the outgoing sync payload for a price list discount from a stored revision. It loads the
 * row named by the revision's RowID, copies its fields into the version-1 sync object and returns
 * that to the base sync class.
 */
using System;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("pricelistdiscounts")]
    public class PriceListDiscount_Sync: IObj_Sync
    {
        public PriceListDiscount_Sync()
        {
            ObjectName = "pricelistdiscount";
            ObjectNamePlural = "pricelistdiscounts";
            LatestVersion = 1;
        }





        protected override Object GetSyncObject(Revision revision)
        {
            PriceListDiscount obj = new PriceListDiscount(revision.DBInfo, revision.RowID);
            obj.PriceListDiscountID = revision.RowID;
            return ToSyncObject(obj, revision);
        }





        public Object ToSyncObject(PriceListDiscount pricelistdiscount, Revision revision)
        {
            Object DataToSync = null;

            // Any exception while building the payload is swallowed and null is returned instead.
            try
            {
                CropRecordsPCL.Sync.Obj_PriceListDiscount_V1 r = new CropRecordsPCL.Sync.Obj_PriceListDiscount_V1();

                r.PriceListDiscountID = pricelistdiscount.PriceListDiscountID;

                // When either the row or the revision is marked deleted, only the ID is filled in,
                // so a deletion carries just the identifier and the sync object's default values.
                if ((pricelistdiscount.Deleted == false) && (revision.Deleted == false))
                {
                    r.PriceListID = pricelistdiscount.PriceListID;
                    r.RangeMin = pricelistdiscount.RangeMin;
                    r.RangeMax = pricelistdiscount.RangeMax;
                    r.RangeUnits = pricelistdiscount.RangeUnits;
                    r.Discount = pricelistdiscount.Discount;
                    r.Active = pricelistdiscount.Active;
                    r.Description = pricelistdiscount.Description;
                    r.DiscountGroup = pricelistdiscount.DiscountGroup;
                }

                DataToSync = r;
            }
            catch { }

            return DataToSync;
        }


    } //end cls
} //end ns
