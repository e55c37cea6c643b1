
/*
 * Decides whether a contact may edit a crop planting hydrology row by checking write access to its
 * parent CropPlanting through CropPlantingManager.
 */
namespace CropRecordsClientDB
{
    #region Public Classes

    /// <summary>
    /// Extensions and methods for the <see cref="CropPlantingHydrology"/> table.
    /// </summary>
    public static class CropPlantingHydrology_Manager
    {

        #region User Access

        public static bool UserHasWriteAccess(this CropPlantingHydrology_Desktop cropPlantingHydrologyDesktop, Contact contact)
        {
            bool access = false;
            // The parent is built from this row's DBInfo and CropPlantingID, and its result passes
            // through unchanged.
            if (CropPlantingManager.UserHasWriteAccess(new CropPlanting(cropPlantingHydrologyDesktop.DBInfo, cropPlantingHydrologyDesktop.CropPlantingID), contact))
            {
                access = true;
            }

            return access;
        }

        #endregion
    }

    #endregion
}
