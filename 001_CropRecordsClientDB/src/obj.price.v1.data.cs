using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    #region CropRecordsPrice
    /// <summary>
    /// Handles "croprecordsprice" revisions; all versions go to the V1 processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("croprecordsprice")]
    internal class Obj_CropRecordsPrice_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_CropRecordsPrice_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    #region PriceListDiscount
    public static class PriceListDiscount_Manager
    {
        /// <summary>
        /// A discount can be edited only by contacts who can write its parent PriceList.
        /// </summary>
        public static bool UserHasWriteAccess(this PriceListDiscount pricelistdiscount, Contact contact)
        {
            return pricelistdiscount.PriceList.UserHasWriteAccess(contact);
        }
    }

    /// <summary>
    /// Handles "pricelistdiscount" revisions with the V1 processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("pricelistdiscount")]
    internal class Obj_PriceListDiscount_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_PriceListDiscount_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion

    // PriceListPermission
    #region PriceListPermission
    public static class PriceListPermission_Manager
    {
        /// <summary>
        /// Grants access only to a consultant or farmer whose FarmContact row exists. No row, or a
        /// row for any other role, means false.
        /// </summary>
        public static bool UserHasWriteAccess(this PriceListPermission pricelistpermission, Contact contact)
        {
            bool ret = false;
            // PriceListID is passed as the farm ID when the Farm_Desktop is built, so the
            // FarmContact lookup uses the price list's ID.
            FarmContact fc = Farm_Manager.GetFarmContact(new Farm_Desktop(pricelistpermission.DBInfo, pricelistpermission.PriceListID), contact);
            if (fc != null && fc.ExistsInDatabase)
            {
                if (fc.IsConsultant || fc.IsFarmer)
                {
                    ret = true;
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Handles "pricelistpermission" revisions; the class name is spelled "Permision", but the
    /// processor called is "Permission".
    /// </summary>
    [Attribute_SyncObjectName_Received("pricelistpermission")]
    internal class Obj_PriceListPermision_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_PriceListPermission_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion

    /// <summary>
    /// Handles "pricelist" revisions. Version 1 selects V1 and any other value selects V2.
    /// </summary>
    [Attribute_SyncObjectName_Received("pricelist")]
    internal class Obj_PriceList_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_PriceList_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_PriceList_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
    #region ProductPrice
    public static class ProductPrice_Manager
    {

        /// <summary>
        /// A product price can be edited only by contacts who can write its parent PriceList.
        /// </summary>
        public static bool UserHasWriteAccess(this ProductPrice productprice, Contact contact)
        {
            return productprice.PriceList.UserHasWriteAccess(contact);
        }
    }
    #endregion
    #region ProductPrice
    /// <summary>
    /// Handles "productprice" revisions. Version 1 selects V1 and every other value selects V2.
    /// </summary>
    [Attribute_SyncObjectName_Received("productprice")]
    internal class Obj_ProductPrice_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_ProductPrice_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_ProductPrice_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
    #endregion
}
