/*
 * Allows writes to a fertility plan blend only when the contact may write the Blend it points to
 * by BlendID, which is loaded with the same DBInfo.
 */
namespace CropRecordsClientDB.Models.Fertilizer
{
  public static class FertilityPlanBlend_Manager
  {
    public static bool UserHasWriteAccess(this FertilityPlanBlend fertilityplanblend, Contact contact)
    {
      bool userHasWriteAccess = false;

      if (Blend_Manager.UserHasWriteAccess(new Blend(fertilityplanblend.DBInfo, fertilityplanblend.BlendID), contact) == true)
      {
        userHasWriteAccess = true;
      }

      return userHasWriteAccess;
    }
  }
}
