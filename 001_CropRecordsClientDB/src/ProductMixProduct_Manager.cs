/*
 * Allows writes to a product mix product only when its parent ProductMix, loaded by ProductMixID,
 * exists in the database and grants the contact write access. A missing parent yields false.
 */
namespace CropRecordsClientDB
{
  public static class ProductMixProduct_Manager
  {
    public static bool UserHasWriteAccess(this ProductMixProduct productmixproduct, Contact contact)
    {
      bool userHasWriteAccess = false;

      ProductMix productmix = new ProductMix(productmixproduct.DBInfo, productmixproduct.ProductMixID);
      if (productmix.ExistsInDatabase)
      {
        userHasWriteAccess = productmix.UserHasWriteAccess(contact);
      }

      return userHasWriteAccess;
    }
  }
}
