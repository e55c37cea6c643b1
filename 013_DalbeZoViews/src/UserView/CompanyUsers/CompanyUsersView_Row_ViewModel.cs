/*
 * View model for one row of a company's user list, built from a server user record. SetCompanyUser
 * copies the contact ID, names and user name, works out a display role, and then raises change
 * notifications for each bound property. FullName is computed from first and last name, so both
 * name setters also notify FullName. Rows sort by first name.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Sync;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;


namespace DalbeZo.Views.UserView.CompanyUsers
{
    public class CompanyUsersView_Row_ViewModel : ViewModelBase, IComparable<CompanyUsersView_Row_ViewModel>
    {
        public Guid ContactID { get; set; } = Guid.Empty;

        private ServerSync_GetCompanyUsers_User_V1 companyUser;
        private ClientDeviceUser clientDeviceUser;


        private string firstName = "";
        public string FirstName
        {
            get { return firstName; }
            set
            {
                firstName = value;
                RaisePropertyChanged("FirstName");
                RaisePropertyChanged("FullName");
            }
        }

        private string lastName = "";
        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                RaisePropertyChanged("LastName");
                RaisePropertyChanged("FullName");
            }
        }

        public string FullName
        {
            get
            {
                // The names are joined with one space, so when both are empty FullName is a single
                // space.
                return (FirstName + " " + LastName);
            }
        }


        private string userName = "";
        public string UserName
        {
            get { return userName; }
            set { userName = value; RaisePropertyChanged("UserName"); }
        }

        private string userRole = "";
        public string UserRole
        {
            get { return userRole; }
            set { userRole = value; RaisePropertyChanged("UserRole"); }
        }

        public void SetCompanyUser(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ServerSync_GetCompanyUsers_User_V1 companyUser)
        {
            App = app;

            this.clientDeviceUser = clientDeviceUser;

            this.companyUser = companyUser;

            ContactID = companyUser.ContactID;

            // Backing fields are set directly and the notifications are raised together
            // afterwards.
            firstName = companyUser.FirstName;
            lastName = companyUser.LastName;
            userName = companyUser.UserName;

            RaisePropertyChanged("FirstName");
            RaisePropertyChanged("LastName");
            RaisePropertyChanged("FullName");
            RaisePropertyChanged("UserName");

            // Consultant wins over Farmer: a user flagged as both shows as "Consultant", and one
            // flagged as neither shows as "Operator".
            string role = "Operator";
            if (companyUser.IsConsultant)
                role = "Consultant";
            else
            {
                if (companyUser.IsFarmer)
                    role = "Farmer";
            }


            userRole = role;
            RaisePropertyChanged("UserRole");

        }








        System.Windows.Input.ICommand deleteCommand;
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                if (deleteCommand == null)
                {

                    deleteCommand = new CropRecordsWPF.DelegateCommand(DeleteAction);
                }

                return deleteCommand;
            }
        }

        public void DeleteAction()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public int CompareTo(CompanyUsersView_Row_ViewModel other)
        {
            // Ordered by first name only; rows with equal first names are not further ordered by
            // last name.
            return (this.FirstName.CompareTo(other.FirstName));
        }




    }
}
