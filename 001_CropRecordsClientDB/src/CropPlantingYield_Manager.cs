
/*
 * Write access to a crop planting yield is decided by CropPlantingManager for the CropPlanting
 * named by its DBInfo and CropPlantingID.
 */
namespace CropRecordsClientDB
{
    public static class CropPlantingYield_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CropPlantingYield cropplantingyield, Contact contact)
        {
            return CropPlantingManager.UserHasWriteAccess(new CropPlanting(cropplantingyield.DBInfo, cropplantingyield.CropPlantingID), contact);
        }

        #endregion
    }
}
