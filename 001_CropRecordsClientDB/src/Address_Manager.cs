
namespace CropRecordsClientDB
{
    /// <summary>
    /// Extensions and additional methods for the <see cref="Address"/> class.
    /// </summary>
    public static class Address_Manager
    {
        /// <summary>
        /// Checks if the contact passed in has access to make changes to any Farm definitions that the specified <see cref="Address"/> belongs to.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="contact"></param>
        /// <returns>True if the user has access, false if they don't, or if the Address or contact has no associated Farm</returns>
        /// <remarks>Note, this only checks access to the Farm using the <see cref="FarmContact"/> relationships. It is up to you to make sure the <see cref="Address"/> actually has some connection to a <see cref="Farm"/>.
        /// If your program allows Contacts to see/edit multiple Farms, and you need to know this information, be sure to take that into account.</remarks>
        public static bool UserHasWriteAccess(this Address address, Contact contact)
        {
            //returns true if the user has access via the farmcontact assignment
            bool access = false;
            
            // The farm is looked up through the FarmContact link between this farm and the
            // contact, so a contact with no link gets no access.
            FarmContact fc = Farm_Manager.GetFarmContact(new Farm_Desktop(address.DBInfo, address.AddressID), contact);
            // A FarmContact object that has not been saved to the database grants no access, even
            // if its role flags are set.
            if (fc != null && fc.ExistsInDatabase)
            {
                // Only the consultant and farmer roles give write access. Any other role on the
                // link returns false.
                if (fc.IsConsultant || fc.IsFarmer)
                {
                    access = true;

                }
            }

            return access;
        }
    }
}
