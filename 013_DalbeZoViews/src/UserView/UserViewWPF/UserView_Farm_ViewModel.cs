/*
 * Holds one farm row for the user view. SetFarm copies the farm's ID and name plus the list item's
 * location, contact, service provider and region fields, raising a change notice for each. The
 * edit commands pass this row to whichever RelayCommand the owner assigned, and do nothing if none
 * is set. Filter shows or hides the row by its farm name, and CompareTo orders rows by farm name.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.UserViewWPF
{
    public class UserView_Farm_ViewModel : ViewModelBase, IComparable<UserView_Farm_ViewModel>
    {
        Farm_Desktop farm;
        private string farmName;
        /// <summary>
        /// Guid.Empty until SetFarm runs; the base class reads the same value as ID.
        /// </summary>
        public Guid FarmID = Guid.Empty;

        public override Guid ID => FarmID;

        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                OnPropertyChanged(nameof(FarmName));
            }
        }

        /// <summary>
        /// Starts true so rows show before any filter is applied.
        /// </summary>
        private bool isVisible = true;

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }


        /// <summary>
        /// The text fields start empty so bindings show blank values rather than null before
        /// SetFarm.
        /// </summary>
        private string serviceProvider = "";
        public string ServiceProvider
        {
            get { return serviceProvider; }
            set
            {
                serviceProvider = value;
                RaisePropertyChanged(nameof(ServiceProvider));
            }
        }

        private string primaryContact = "";
        public string PrimaryContact
        {
            get { return primaryContact; }
            set
            {
                primaryContact = value;
                RaisePropertyChanged(nameof(PrimaryContact));
            }
        }

        private string primaryContactPhoneNumber = "";
        public string PrimaryContactPhoneNumber
        {
            get { return primaryContactPhoneNumber; }
            set
            {
                primaryContactPhoneNumber = value;
                RaisePropertyChanged(nameof(PrimaryContactPhoneNumber));
            }
        }

        private string city = "";
        public string City
        {
            get { return city; }
            set
            {
                city = value;
                RaisePropertyChanged(nameof(City));
            }
        }

        private string province = "";
        public string Province
        {
            get { return province; }
            set
            {
                province = value;
                RaisePropertyChanged(nameof(Province));
            }
        }

        private string country = "";
        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                RaisePropertyChanged(nameof(Country));
            }
        }

        private string primaryContactEmail = "";
        public string PrimaryContactEmail
        {
            get { return primaryContactEmail; }
            set
            {
                primaryContactEmail = value;
                RaisePropertyChanged(nameof(PrimaryContactEmail));
            }
        }

        private string consultantContact = "";
        public string ConsultantContact
        {
            get { return consultantContact; }
            set
            {
                consultantContact = value;
                RaisePropertyChanged(nameof(ConsultantContact));
            }
        }

        private string consultantContact2 = "";
        public string ConsultantContact2
        {
            get { return consultantContact2; }
            set
            {
                consultantContact2 = value;
                RaisePropertyChanged(nameof(ConsultantContact2));
            }
        }

        private string businessRegion = "";
        public string BusinessRegion
        {
            get { return businessRegion; }
            set
            {
                businessRegion = value;
                RaisePropertyChanged(nameof(BusinessRegion));
            }
        }

        /// <summary>
        /// Must be called before the row is shown. City, province and country come from the farm
        /// itself, the contact, provider and region fields from the list item; backing fields are
        /// written directly and each change is raised by hand.
        /// </summary>
        public void SetFarm(CropRecordsApp app, CropRecordsClientDB.FarmListItem farmListItem)
        {
            App = app;
            farm = farmListItem.Farm;
            FarmID = farm.FarmID;
            FarmName = farm.FarmName;
            this.city = farmListItem.Farm.City;
            RaisePropertyChanged(nameof(City));
            this.province = farmListItem.Farm.Province;
            RaisePropertyChanged(nameof(Province));
            this.country = farmListItem.Farm.Country;
            RaisePropertyChanged(nameof(Country));
            this.primaryContact = farmListItem.PrimaryContact;
            RaisePropertyChanged(nameof(PrimaryContact));
            this.primaryContactEmail = farmListItem.PrimaryContactEmail;
            RaisePropertyChanged(nameof(PrimaryContactEmail));
            this.primaryContactPhoneNumber = farmListItem.PrimaryContactPhoneNumber;
            RaisePropertyChanged(nameof(PrimaryContactPhoneNumber));
            this.serviceProvider = farmListItem.ServiceProvider;
            RaisePropertyChanged(nameof(ServiceProvider));
            this.businessRegion = farmListItem.BusinessRegion;
            RaisePropertyChanged(nameof(BusinessRegion));
            this.consultantContact = farmListItem.ConsultantContact1;
            RaisePropertyChanged(nameof(ConsultantContact));
            this.consultantContact2 = farmListItem.ConsultantContact2;
            RaisePropertyChanged(nameof(ConsultantContact2));
        }

        /// <summary>
        /// Assigned by the owning view model; EditCommand and EditCommand2 forward this row to
        /// them.
        /// </summary>
        public RelayCommand<UserView_Farm_ViewModel> OnEditButtonPressedCommand { get; set; }
        public RelayCommand<UserView_Farm_ViewModel> OnEditButtonPressed2Command { get; set; }

        public ICommand EditCommand
        {
            get
            {
                // A new command is built on every read; the null check makes it do nothing when no
                // handler was assigned.
                return new DelegateCommand(() =>
                    {
                        OnEditButtonPressedCommand?.Execute(this);
                    });
            }
        }

        public ICommand EditCommand2
        {
            get
            {
                return new DelegateCommand(() =>
                    {
                        OnEditButtonPressed2Command?.Execute(this);
                    });
            }
        }

        public override void Refresh()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public int CompareTo(UserView_Farm_ViewModel other)
        {
            // Culture-sensitive comparison of farm names, so "Alpha" sorts before "Beta".
            return this.farmName.CompareTo(other.FarmName);
        }

        internal void Filter(string farmsSearchText)
        {
            // Sets IsVisible only when the result changes, so a search that leaves the row as it
            // was raises no notification.
            bool isVisible = CropRecordsPCL.Helper.StringSearch.LooseCompare(farmName, farmsSearchText);
            
            if(this.isVisible != isVisible)
                IsVisible = isVisible;
        }
    }
}
