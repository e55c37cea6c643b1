/*
 * Holds one contact shown under a user in the admin user list. Its name and company fields notify
 * bindings on every set, and contacts sort by name and then by company.
 */
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [CropRecordsPCL.SRDITransient]
    public class AdminUserManagement_UserList_Contact_ViewModel : ViewModelBase, IComparable<AdminUserManagement_UserList_Contact_ViewModel>
    {
        /// <summary>
        /// The IDs are plain auto-properties, so changing them raises no change notification.
        /// </summary>
        public Guid ContactID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;

        private string _fullName = "";
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
                RaisePropertyChanged("FullName");
            }
        }

        private string _companyName = "";
        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        private string _companyType = "";
        public string CompanyType
        {
            get
            {
                return _companyType;
            }
            set
            {
                _companyType = value;
                RaisePropertyChanged("CompanyType");
            }
        }

        /// <summary>
        /// Sorts by full name and falls back to company name on a tie, so "Ann Lee"/"Acme" comes
        /// before "Ann Lee"/"Birch". Both comparisons use the current culture's string rules, and
        /// other must be non-null.
        /// </summary>
        public int CompareTo(AdminUserManagement_UserList_Contact_ViewModel? other)
        {
            int returnValue = _fullName.CompareTo(other!.FullName);
            if (returnValue == 0)
            {
                return _companyName.CompareTo(other.CompanyName);
            }
            return returnValue;
        }
    }
}
