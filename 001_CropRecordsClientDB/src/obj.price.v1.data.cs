/*
 * Extension methods that decide whether a Contact may write price-list data. Discount and
 * product-price rows defer to their PriceList's own check. A permission row grants access only
 * when the contact has a FarmContact on the farm named by its PartyID that is saved in the
 * database and flagged as consultant or farmer.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    #region CropRecordsPrice
    #endregion
    #region PriceListDiscount
    public static class PriceListDiscount_Manager
    {
        public static bool UserHasWriteAccess(this PriceListDiscount pricelistdiscount, Contact contact)
        {
            return pricelistdiscount.PriceList.UserHasWriteAccess(contact);
        }
    }

    #endregion

    // PriceListPermission
    #region PriceListPermission
    public static class PriceListPermission_Manager
    {
        public static bool UserHasWriteAccess(this PriceListPermission pricelistpermission, Contact contact)
        {
            bool ret = false;
            // The FarmContact is looked up on the farm that holds this permission (its PartyID).
            FarmContact fc = Farm_Manager.GetFarmContact(new Farm_Desktop(pricelistpermission.DBInfo, pricelistpermission.PartyID), contact);
            // A null or unsaved FarmContact means the contact has no link to that farm, so the
            // result stays false.
            if (fc != null && fc.ExistsInDatabase)
            {
                // A stored link with neither flag, for example some other kind of farm contact,
                // also leaves the result false.
                if (fc.IsConsultant || fc.IsFarmer)
                {
                    ret = true;
                }
            }
            return ret;
        }
    }

    #endregion

    #region ProductPrice
    public static class ProductPrice_Manager
    {

        /// <summary>
        /// A product price has no rule of its own; the contact may write it exactly when it may
        /// write the owning PriceList.
        /// </summary>
        public static bool UserHasWriteAccess(this ProductPrice productprice, Contact contact)
        {
            return productprice.PriceList.UserHasWriteAccess(contact);
        }
    }
    #endregion
    #region ProductPrice
    #endregion
}
