using System;

namespace CropRecordsClientDB
{
    public static class StorageLocation_Manager
    {
        /// <summary>
        /// Storage locations are kept by the company's office; like the other user-ID checks of
        /// received rows, this currently returns false for every user.
        /// </summary>
        public static bool UserHasWriteAccess(this StorageLocation storagelocation, Guid UserID)
        {
            return false;
        }
    }
}
