/*
 * Holds one farm's display fields for a row of the farm list. SetFarmListItem fills all of them in
 * one pass from a FarmListItem and announces each change to bindings. Filter shows or hides the
 * row by loosely matching the farm name against search text, and CompareTo orders rows by farm
 * name, so the owning list can filter and order its rows. Two commands open the farm's overview or
 * settings tab through the injected navigators. Both read the stored FarmListItem, so
 * SetFarmListItem must run before either command executes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmList
{
    /// <summary>
    /// FarmList_ViewModel resolves each row from the current user's service provider, and that
    /// provider supplies the two tab navigators to the constructor.
    /// </summary>
    [SRDITransient]
    public class FarmList_Row_ViewModel : ViewModelBase, IComparable<FarmList_Row_ViewModel>
    {

        /// <summary>
        /// The row commands use these navigators to open tabs for this farm.
        /// </summary>
        private readonly FarmOverviewView_TabNavigator _farmOverviewViewTabNavigator;
        private readonly FarmSettingsView_TabNavigator _farmSettingsViewTabNavigator;

        private ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Stays null until SetFarmListItem runs, and the commands dereference its Farm when they
        /// execute.
        /// </summary>
        private FarmListItem _farmListItem;

        /// <summary>
        /// Has no public setter and is only changed by SetFarmListItem. FarmList_ViewModel matches
        /// rows to farms by this value.
        /// </summary>
        private Guid _farmId;

        private string _farmName;
        private string _serviceProvider;
        private string _primaryContact;
        private string _primaryContactPhoneNumber;
        private string _city;
        private string _province;
        private string _country;


        private string _primaryContactEmail;
        private string _consultantContact;
        private string _consultantContact2;
        private string _businessRegion;

        /// <summary>
        /// Starts true, so a new row is shown until Filter first reports no match.
        /// </summary>
        private bool _isVisible;


        public FarmList_Row_ViewModel(FarmOverviewView_TabNavigator farmOverviewViewTabNavigator, FarmSettingsView_TabNavigator farmSettingsViewTabNavigator)
        {
            _farmOverviewViewTabNavigator = farmOverviewViewTabNavigator;
            _farmSettingsViewTabNavigator = farmSettingsViewTabNavigator;

            // Until SetFarmListItem runs, bindings, Filter and CompareTo see Guid.Empty and empty
            // strings rather than null.
            _farmId = Guid.Empty;
            _farmName = "";
            _serviceProvider = "";
            _primaryContact = "";
            _primaryContactPhoneNumber = "";
            _city = "";
            _province = "";
            _country = "";

            _primaryContactEmail = "";
            _consultantContact = "";
            _consultantContact2 = "";
            _businessRegion = "";

            _isVisible = true;
        }

        /// <summary>
        /// Returns this row's view.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FarmList_Row_View);
        }

        /// <summary>
        /// Read-only and raises no change notification, because it is expected to be fixed once
        /// SetFarmListItem has run.
        /// </summary>
        public Guid FarmID
        {
            get
            {
                return _farmId;
            }
        }

        public string FarmName
        {
            get
            {
                return _farmName;
            }
            set
            {
                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
        }

        public string ServiceProvider
        {
            get
            {
                return _serviceProvider;
            }
            set
            {
                _serviceProvider = value;
                RaisePropertyChanged(nameof(ServiceProvider));
            }
        }

        public string PrimaryContact
        {
            get
            {
                return _primaryContact;
            }
            set
            {
                _primaryContact = value;
                RaisePropertyChanged(nameof(PrimaryContact));
            }
        }

        public string PrimaryContactPhoneNumber
        {
            get { return this._primaryContactPhoneNumber;}
            set
            {
                _primaryContactPhoneNumber = value;
                RaisePropertyChanged(nameof(PrimaryContactPhoneNumber));
            }
        }

        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
                RaisePropertyChanged(nameof(City));
            }
        }

        public string Province
        {
            get
            {
                return _province;
            }
            set
            {
                _province = value;
                RaisePropertyChanged(nameof(Province));
            }
        }

        public string Country
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
                RaisePropertyChanged(nameof(Country));
            }
        }

        public string PrimaryContactEmail
        {
            get
            {
                return _primaryContactEmail;
            }
            set
            {
                _primaryContactEmail = value;
                RaisePropertyChanged(nameof(PrimaryContactEmail));
            }
        }

        public string ConsultantContact
        {
            get
            {
                return _consultantContact;
            }
            set
            {
                _consultantContact = value;
                RaisePropertyChanged(nameof(ConsultantContact));
            }
        }

        public string ConsultantContact2
        {
            get
            {
                return _consultantContact2;
            }
            set
            {
                _consultantContact2 = value;
                RaisePropertyChanged(nameof(ConsultantContact2));
            }
        }

        public string BusinessRegion
        {
            get
            {
                return _businessRegion;
            }
            set
            {
                _businessRegion = value;
                RaisePropertyChanged(nameof(BusinessRegion));
            }
        }

        /// <summary>
        /// Assigns IsVisible only when the match result differs from the current state. For
        /// example, a visible row that still matches raises no notification, which keeps
        /// re-filtering a long list cheap.
        /// </summary>
        internal void Filter(string farmsSearchText)
        {
            var isMatch = StringSearch.LooseCompare(_farmName, farmsSearchText);

            if (_isVisible != isMatch)
            {
                IsVisible = isMatch;
            }
        }

        /// <summary>
        /// The setter raises a notification on every assignment, even when the value is unchanged;
        /// Filter avoids redundant calls.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Writes the backing fields directly and raises each property's notification, instead of
        /// going through the public setters. FarmID gets no notification. ConsultantContact1 on the
        /// item maps to ConsultantContact here.
        /// </summary>
        public void SetFarmListItem(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FarmListItem farmListItem)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farmListItem = farmListItem;


            _farmId = farmListItem.Farm.FarmID;

            _farmName = farmListItem.Farm.FarmName;
            RaisePropertyChanged(nameof(FarmName));


            _city = farmListItem.Farm.City;
            RaisePropertyChanged(nameof(City));

            _province = farmListItem.Farm.Province;
            RaisePropertyChanged(nameof(Province));

            _country = farmListItem.Farm.Country;
            RaisePropertyChanged(nameof(Country));


            _primaryContact = farmListItem.PrimaryContact;
            RaisePropertyChanged(nameof(PrimaryContact));
            _primaryContactEmail = farmListItem.PrimaryContactEmail;
            RaisePropertyChanged(nameof(PrimaryContactEmail));

            _primaryContactPhoneNumber = farmListItem.PrimaryContactPhoneNumber;
            RaisePropertyChanged(nameof(PrimaryContactPhoneNumber));


            _serviceProvider = farmListItem.ServiceProvider;
            RaisePropertyChanged(nameof(ServiceProvider));


            _businessRegion = farmListItem.BusinessRegion;
            RaisePropertyChanged(nameof(BusinessRegion));


            _consultantContact = farmListItem.ConsultantContact1;
            RaisePropertyChanged(nameof(ConsultantContact));
            _consultantContact2 = farmListItem.ConsultantContact2;
            RaisePropertyChanged(nameof(ConsultantContact2));
        }

        /// <summary>
        /// Each get returns a new DelegateCommand. TabbedView is read when the command executes, so
        /// a later RefreshChildTabbedViews from the list still takes effect.
        /// </summary>
        public ICommand SelectFarmCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _farmOverviewViewTabNavigator.DisplayFarmOverviewView(TabbedView, _farmListItem.Farm);
                });
            }
        }

        /// <summary>
        /// Despite the name, this opens the farm's settings view rather than a contact-specific
        /// view.
        /// </summary>
        public ICommand PrimaryContactCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _farmSettingsViewTabNavigator.DisplayFarmSettingsView(TabbedView, _farmListItem.Farm);
                });
            }
        }

        public ICommand FarmNotesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }

        /// <summary>
        /// Uses string.CompareTo, which compares by the current culture rather than ordinally.
        /// </summary>
        public int CompareTo(FarmList_Row_ViewModel other)
        {
            return FarmName.CompareTo(other.FarmName);
        }
    }
}
