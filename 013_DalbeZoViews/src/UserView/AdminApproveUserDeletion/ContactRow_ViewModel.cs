/*
 * Holds one contact of a user pending deletion for display and precomputes its location text.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.UserView.AdminApproveUserDeletion
{
    public class ContactRow_ViewModel
    {
        public string CityProvince { get; set; }
        public userDeletionContact Contact { get; set; }

        public ContactRow_ViewModel(userDeletionContact contact)
        {
            Contact = contact;

            // The text is built once here, so City "A" with Province "B" gives "A, B". A null part
            // becomes empty, for example ", B".
            CityProvince = contact.City + ", " + contact.Province;
        }
    }
}
