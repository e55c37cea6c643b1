
namespace CropRecordsClientDB
{
    /// <summary>
    /// Extensions and additional methods for the <see cref="CompanySalesRegionContact"/> class.
    /// </summary>
    public static class CompanySalesRegionContact_Manager
    {
        /// <summary>
        /// Checks if the contact passed in has access to make changes to the specified <see cref="CompanySalesRegionContact"/>
        /// </summary>
        /// <param name="companysalesregioncontact">the <see cref="CompanySalesRegionContact"/> to check.</param>
        /// <param name="contact">The <see cref="Contact"/> that you are trying to gain access for</param>
        /// <returns>True if the user has write access to the <see cref="CompanySalesRegion"/>, false if they do not.</returns>
        public static bool UserHasWriteAccess(this CompanySalesRegionContact companysalesregioncontact, Contact contact)
        {
            // Access is decided by CompanySalesRegion_Manager for the region built from this row's
            // DBInfo. This class adds no checks of its own.
            return CompanySalesRegion_Manager.UserHasWriteAccess(new CompanySalesRegion(companysalesregioncontact.DBInfo, companysalesregioncontact.CompanySalesRegionID), contact);
        }
    }
}
