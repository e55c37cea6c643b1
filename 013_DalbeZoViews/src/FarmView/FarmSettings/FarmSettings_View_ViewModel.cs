/*
 * Edits a single farm's settings and saves each change as it happens. SetFarm must run first: it
 * stores the user, company and farm, loads every backing field through UpdateFarmInfo and fills
 * the picker lists. After that, each farm-backed setter reloads the farm record, compares it with
 * the new value and saves only when they differ. Row spacing is kept in its own record and saved
 * directly. Farm and company-address events keep the loaded values and the address list current,
 * and Dispose clears the lists and the property-change subscriptions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using JalmeDor.Core;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Windows;
using DalbeZo.Views.FarmView.FarmRoles;
using DalbeZo.Views.FarmView.FarmPoints;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Collections.Concurrent;
using CropRecordsPCL.Helper;
using DalbeZo.Views.FarmView.FarmSettings;
using CropRecordsPCL.Enums;

namespace DalbeZo.Views.FarmView.FarmSettings
{
    [SRDITransient]
    public class FarmSettings_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Repository through which every change to the farm record is saved.
        /// </summary>
        private IFarmRepository gds;
        /// <summary>
        /// Opens the farm points screen, either in a tab or as a dialog.
        /// </summary>
        private FarmPointsView_TabNavigator gdt;
        /// <summary>
        /// Contact and company of the signed-in user, both set by SetFarm. The company is used for
        /// sales regions and for the per-company farm setting.
        /// </summary>
        private Contact contact;
        private Company company;
        private ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// The farm being edited. It is null until SetFarm runs, so every setter that reloads it
        /// assumes SetFarm has already been called.
        /// </summary>
        private Farm_Desktop _farm;
        /// <summary>
        /// Row spacing record for the farm, loaded in SetFarm and saved on its own rather than
        /// through the repository.
        /// </summary>
        private RowSpacing _RowSpacing;
        /// <summary>
        /// Handles from SubscribeToPropertyChange calls, kept so that Dispose can clear them.
        /// </summary>
        private readonly List<IDisposable> _subscriptionDisposables = [];

        /// <summary>
        /// The lists start empty and are filled by SetFarm; only the strategy options are fixed
        /// here and never change afterwards.
        /// </summary>
        public FarmSettings_View_ViewModel(FarmRoles_View_ViewModel farmRolesViewModel, IFarmRepository farmRepository, IServiceProvider serviceProvider, FarmPointsView_TabNavigator farmPointsViewTabNavigator)
        {
            this.gds = farmRepository;
            this.gdt = farmPointsViewTabNavigator;
            PolygridSoilTestSampleLocationSelectionStrategyOptions = PolygridsSoilSampleStrategyOption.GetAllOptions();
            TimeZones = [];
            GrowerAddresses = [];
            FarmRolesViewModel = farmRolesViewModel;
            ServiceProviders = [];
            BusinessRegions = [];
        }

        public override Type WPFViewType()
        {
            return typeof(FarmSettings_View);
        }

        private string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            // Sets the field and notifies unconditionally, then reloads the farm and saves only if
            // the stored name differs. A change here also fires the subscription added in SetFarm,
            // which copies the name into FileSyncDirectoryName.
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
                _farm.Reload();
                if (_farm.FarmName != _farmName)
                {
                    _farm.FarmName = _farmName;
                    gds.Save(_farm);
                }
            }
        }

        private string _shortFarmName = string.Empty;
        public string ShortFarmName
        {
            get { return _shortFarmName; }
            set
            {
                // SetProperty returns false for an unchanged value, so in that case the farm is
                // neither reloaded nor saved.
                if (SetProperty(ref _shortFarmName, value, "ShortFarmName"))
                {
                    _farm.Reload();
                    if (_farm.ShortFarmName != _shortFarmName)
                    {
                        _farm.ShortFarmName = _shortFarmName;
                        gds.Save(_farm);
                    }
                }
            }
        }

        /// <summary>
        /// Database ID of the farm's time zone, kept apart from the description shown to the user.
        /// The TimeZone setter saves this ID rather than its own value.
        /// </summary>
        private string _timeZoneID = "Canada Central Standard Time";
        private string timeZone = "Saskatchewan";
        public string TimeZone
        {
            get { return timeZone; }
            // The incoming value is only the display text; what gets saved is _timeZoneID. Callers
            // therefore have to set _timeZoneID first, as ChooseTimeZoneAction does; otherwise the
            // previous ID is saved again under a new description.
            set
            {
                timeZone = value;
                RaisePropertyChanged("TimeZone");
                _farm.Reload();
                if (_farm.TimeZone != _timeZoneID)
                {
                    _farm.TimeZone = _timeZoneID;
                    gds.Save(_farm);
                }
            }
        }

        private string _country = "Canada";
        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                RaisePropertyChanged("Country");
                // StateProvinceLabel is computed from _country, so it has to be re-announced
                // whenever the country changes.
                RaisePropertyChanged("StateProvinceLabel");
                _farm.Reload();
                if (_farm.Country != _country)
                {
                    _farm.Country = _country;
                    gds.Save(_farm);
                }
            }
        }

        private string _province = "";
        public string Province
        {
            get { return _province; }
            set
            {
                _province = value;
                RaisePropertyChanged("Province");
                _farm.Reload();
                if (_farm.Province != _province)
                {
                    _farm.Province = _province;
                    gds.Save(_farm);
                }
            }
        }

        private string _city = "";
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                RaisePropertyChanged("City");
                _farm.Reload();
                if (_farm.City != _city)
                {
                    _farm.City = _city;
                    gds.Save(_farm);
                }
            }
        }

        /// <summary>
        /// Returns "Province" only for the exact text "Canada" and "State" for any other country,
        /// including empty text.
        /// </summary>
        public string StateProvinceLabel
        {
            get
            {
                if (_country == "Canada")
                {
                    return "Province";
                }

                return "State";
            }
        }

        private string _utmZone = "";
        public string UtmZone
        {
            get { return _utmZone; }
            set
            {
                _utmZone = value;
                RaisePropertyChanged("UtmZone");
                _farm.Reload();
                if (_farm.UTMZone != _utmZone)
                {
                    _farm.UTMZone = _utmZone;
                    gds.Save(_farm);
                }
            }
        }

        private string _fileSyncDirectoryName = "";
        public string FileSyncDirectoryName
        {
            get { return _fileSyncDirectoryName; }
            set
            {
                // Invalid characters are stripped before the field is stored, so the value read
                // back may be shorter than the value assigned.
                _fileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
                RaisePropertyChanged("FileSyncDirectoryName");

                _farm.Reload();
                // One reserved folder name is shown but never written to the farm. Every other
                // cleaned name is saved when it differs from the stored one.
                if (_fileSyncDirectoryName != "Harlow Related" && _farm.FileSyncDirectoryName != _fileSyncDirectoryName)
                {
                    _farm.FileSyncDirectoryName = _fileSyncDirectoryName;
                    gds.Save(_farm);
                }
            }
        }

        private string _yardLandLocation = "";
        public string YardLandLocation
        {
            get { return _yardLandLocation; }
            set
            {
                _yardLandLocation = value;
                RaisePropertyChanged("YardLandLocation");
                _farm.Reload();
                if (_farm.YardLandLocation != _yardLandLocation)
                {
                    _farm.YardLandLocation = _yardLandLocation;
                    gds.Save(_farm);
                }
            }
        }

        private string _acresUnit = "";
        public string AcresUnit
        {
            get { return _acresUnit; }
            set
            {
                _acresUnit = value;
                RaisePropertyChanged("AcresUnit");
                _farm.Reload();
                if (_farm.AcresUnit != _acresUnit)
                {
                    _farm.AcresUnit = _acresUnit;
                    gds.Save(_farm);
                }
            }
        }

        private string _generalNotes = "";
        public string GeneralNotes
        {
            get { return _generalNotes; }
            set
            {
                _generalNotes = value;
                RaisePropertyChanged("GeneralNotes");
                _farm.Reload();
                if (_farm.GeneralNotes != _generalNotes)
                {
                    _farm.GeneralNotes = _generalNotes;
                    gds.Save(_farm);
                }
            }
        }

        /// <summary>
        /// ServiceProvider, UsersCompanyName, BusinessRegion and IsConsultant are display-only:
        /// their setters only notify. The actual stored choice is changed through
        /// ChooseServiceProviderCommand and ChooseBusinessRegionCommand.
        /// </summary>
        private string _serviceProvider = "";
        public string ServiceProvider
        {
            get { return _serviceProvider; }
            set
            {
                _serviceProvider = value;
                RaisePropertyChanged("ServiceProvider");
            }
        }

        private string _usersCompanyName = "";
        public string UsersCompanyName
        {
            get { return _usersCompanyName; }
            set
            {
                _usersCompanyName = value;
                RaisePropertyChanged("UsersCompanyName");
            }
        }

        private string _businessRegion = "";
        public string BusinessRegion
        {
            get { return _businessRegion; }
            set
            {
                _businessRegion = value;
                RaisePropertyChanged("BusinessRegion");
            }
        }

        private bool _isConsultant = false;
        public bool IsConsultant
        {
            get { return _isConsultant; }
            set
            {
                _isConsultant = value;
                RaisePropertyChanged("IsConsultant");
            }
        }


        private string _soilTestPrefix = "";
        public string SoilTestPrefix
        {
            get { return _soilTestPrefix; }
            set
            {
                _soilTestPrefix = value;
                RaisePropertyChanged("SoilTestPrefix");
                _farm.Reload();
                if (_farm.SoilTestPrefix != _soilTestPrefix)
                {
                    _farm.SoilTestPrefix = _soilTestPrefix;
                    gds.Save(_farm);
                }
            }
        }

        private long _soilTestSampleDepth0 = 0;
        public long SoilTestSampleDepth0
        {
            get { return _soilTestSampleDepth0; }
            set
            {

                _soilTestSampleDepth0 = value;
                RaisePropertyChanged("SoilTestSampleDepth0");
                // ValidateDepth may raise depth 1 here, which is why the comparison below checks
                // both depths and both are written back in a single save.
                ValidateDepth();
                _farm.Reload();
                if (_farm.SoilTestSampleDepth0 != _soilTestSampleDepth0 || _farm.SoilTestSampleDepth1 != _soilTestSampleDepth1)
                {
                    _farm.SoilTestSampleDepth0 = _soilTestSampleDepth0;
                    _farm.SoilTestSampleDepth1 = _soilTestSampleDepth1;
                    gds.Save(_farm);
                }
            }
        }

        /// <summary>
        /// Keeps depth 1 strictly greater than depth 0. For example, setting depth 0 to 6 while
        /// depth 1 is 4 moves depth 1 to 7. Only the field and the notification change here; the
        /// new depth 1 is saved by the calling setter's own save.
        /// </summary>
        private void ValidateDepth()
        {
            if (_soilTestSampleDepth1 <= _soilTestSampleDepth0)
            {
                _soilTestSampleDepth1 = _soilTestSampleDepth0 + 1;
                RaisePropertyChanged("SoilTestSampleDepth1");
            }
        }

        private long _soilTestSampleDepth1 = 0;
        public long SoilTestSampleDepth1
        {
            get { return _soilTestSampleDepth1; }
            set
            {

                _soilTestSampleDepth1 = value;
                RaisePropertyChanged("SoilTestSampleDepth1");
                // If the new depth 1 is not above depth 0, ValidateDepth replaces it at once. For
                // example, with depth 0 at 6, assigning 3 stores 7, and 7 is what gets saved.
                ValidateDepth();
                _farm.Reload();
                if (_farm.SoilTestSampleDepth1 != _soilTestSampleDepth1)
                {
                    _farm.SoilTestSampleDepth1 = _soilTestSampleDepth1;
                    gds.Save(_farm);
                }
            }
        }

        private string _soilTestSampleUnit = "in";
        public string SoilTestSampleUnit
        {
            get { return _soilTestSampleUnit; }
            set
            {
                _soilTestSampleUnit = value;
                RaisePropertyChanged("SoilTestSampleUnit");
                _farm.Reload();
                if (_farm.SoilTestSampleUnit != _soilTestSampleUnit)
                {
                    _farm.SoilTestSampleUnit = _soilTestSampleUnit;
                    gds.Save(_farm);
                }
            }
        }

        private string _rowSpacingValue = "";
        public string RowSpacingValue
        {
            get { return _rowSpacingValue; }
            set
            {
                _rowSpacingValue = value;
                RaisePropertyChanged("RowSpacingValue");

                double newSpacingValue = 0;
                // Surrounding spaces are trimmed before parsing, so " 30 " is stored as 30. Text
                // that does not parse as a number updates the displayed field but saves nothing.
                if (Double.TryParse(_rowSpacingValue.Trim(), out newSpacingValue))
                {
                    // A row spacing record that is not yet in the database has nothing to reload;
                    // its first save creates it.
                    if (_RowSpacing.ExistsInDatabase)
                    {
                        _RowSpacing.Reload();
                    }
                    if (_RowSpacing.RowSpacingValue != newSpacingValue)
                    {
                        _RowSpacing.RowSpacingValue = newSpacingValue;
                        _RowSpacing.Save();
                    }
                }
            }
        }

        private string _rowSpacingUnit = "";
        public string RowSpacingUnit
        {
            get { return _rowSpacingUnit; }
            set
            {
                _rowSpacingUnit = value;
                RaisePropertyChanged("RowSpacingUnit");

                // Unlike the value setter, the unit is not validated; any text, including empty
                // text, is compared and saved.
                if (_RowSpacing.ExistsInDatabase)
                {
                    _RowSpacing.Reload();
                }
                if (_RowSpacing.RowSpacingUnit != _rowSpacingUnit)
                {
                    _RowSpacing.RowSpacingUnit = _rowSpacingUnit;
                    _RowSpacing.Save();
                }
            }
        }

        private bool _isUserAdmin = false;
        public bool IsUserAdmin
        {
            get { return _isUserAdmin; }
            set { SetProperty(ref _isUserAdmin, value, nameof(IsUserAdmin)); }
        }

        private bool _isPolygridsAdmin = false;
        public bool IsPolygridsAdmin
        {
            get { return _isPolygridsAdmin; }
            set
            {
                // The value only controls what is shown, and notification is skipped when it has
                // not changed.
                if (_isPolygridsAdmin != value)
                {
                    _isPolygridsAdmin = value;
                    OnPropertyChanged(nameof(IsPolygridsAdmin));
                }
            }
        }

        /// <summary>
        /// The area is held as text for binding and converted with double.Parse for the farm
        /// record. A null value counts as "0", and "2.5" is stored as 2.5.
        /// </summary>
        private string _polygridSoilTestAreaPerSampleDefaut = "Standard Soil Test Sample Area";
        public string PolygridSoilTestAreaPerSampleDefaut
        {
            get
            {
                return _polygridSoilTestAreaPerSampleDefaut;
            }
            set
            {
                // Unchanged text returns before any reload, unlike most setters above, which
                // reload on every assignment.
                if (_polygridSoilTestAreaPerSampleDefaut != value)
                {
                    _polygridSoilTestAreaPerSampleDefaut = value;
                    OnPropertyChanged(nameof(PolygridSoilTestAreaPerSampleDefaut));
                    _farm.Reload();
                    if (_farm.PolygridSoilTestAreaPerSampleDefault != double.Parse(_polygridSoilTestAreaPerSampleDefaut ?? "0"))
                    {
                        _farm.PolygridSoilTestAreaPerSampleDefault = double.Parse(_polygridSoilTestAreaPerSampleDefaut ?? "0");
                        gds.Save(_farm);
                    }
                }
            }
        }

        private string _polygridSoilTestSampleLocationSelectionStrategyDefault = "Manual";
        public string PolygridSoilTestSampleLocationSelectionStrategyDefault
        {
            get
            {
                return _polygridSoilTestSampleLocationSelectionStrategyDefault;
            }
            set
            {
                if (_polygridSoilTestSampleLocationSelectionStrategyDefault != value)
                {
                    _polygridSoilTestSampleLocationSelectionStrategyDefault = value;
                    OnPropertyChanged(nameof(PolygridSoilTestSampleLocationSelectionStrategyDefault));
                    _farm.Reload();
                    if (_farm.PolygridSoilTestSampleLocationSelectionStrategyDefault != _polygridSoilTestSampleLocationSelectionStrategyDefault)
                    {
                        _farm.PolygridSoilTestSampleLocationSelectionStrategyDefault = _polygridSoilTestSampleLocationSelectionStrategyDefault;
                        gds.Save(_farm);
                    }
                }
            }
        }

        /// <summary>
        /// Fixed list of sampling strategies, read once in the constructor.
        /// </summary>
        public List<PolygridsSoilSampleStrategyOption> PolygridSoilTestSampleLocationSelectionStrategyOptions { get; }

        public BindingList<FarmSettings_TimeZone_ViewModel> TimeZones { get; set; }
        public BindingList<FarmSettings_CompanyAddress_View_ViewModel> GrowerAddresses { get; set; }
        public FarmRoles_View_ViewModel FarmRolesViewModel { get; set; }
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> ServiceProviders { get; set; }
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> BusinessRegions { get; set; }


        /// <summary>
        /// Order matters here: contact and company must be set before GetSalesRegions and
        /// UpdateFarmInfo read them, and _farm must be set before the FileSyncDirectoryName setter
        /// reloads it.
        /// </summary>
        public void SetFarm(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm)
        {
            this.contact = clientDeviceUser.Contact;
            this.company = contact.Company;
            UsersCompanyName = company.CompanyName;
            IsConsultant = company.CompanyType == "Consultant Group";
            this.clientDeviceUser = clientDeviceUser;
            _farm = farm;
            // The backing field is written directly, so loading the name does not trigger the
            // FarmName setter's reload and save.
            _farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
            // A farm without a sync folder name gets its farm name through the setter, so that
            // default is cleaned and saved straight away.
            if (string.IsNullOrWhiteSpace(farm.FileSyncDirectoryName))
            {
                FileSyncDirectoryName = _farmName;
            }

            IsUserAdmin = clientDeviceUser.IsAdministrator;
            // Polygrids admin status comes from the user's settings and not from IsAdministrator.
            IsPolygridsAdmin = ClientDeviceUserSettings_Manager.IsPolygridsAdmin(clientDeviceUser);

            this.App = app;

            FarmRolesViewModel.SetFarm(farm);
            GetSalesRegions();
            // Row spacing fields are written directly, without their setters, so loading saves
            // nothing; UpdateFarmInfo raises their notifications.
            _RowSpacing = farm != null ? RowSpacing_Manager.GetRowSpacing(farm) : null;
            _rowSpacingValue = _RowSpacing.RowSpacingValue.ToString();
            _rowSpacingUnit = _RowSpacing.RowSpacingUnit;


            UpdateFarmInfo();

            // Subscribed only after the initial load, so that loading the name does not overwrite
            // a stored folder name. From then on, each FarmName change copies the new name into
            // FileSyncDirectoryName. Each call to SetFarm registers one more subscription.
            _subscriptionDisposables.Add(this.SubscribeToPropertyChange(nameof(FarmName), () =>
            {
                FileSyncDirectoryName = _farmName;
            }));

        }

        /// <summary>
        /// Rebuilds the business region choices from the user's company, pairing each region name
        /// with its ID.
        /// </summary>
        private void GetSalesRegions()
        {
            ViewModelBase_Manager.ClearBindingList(BusinessRegions);

            var salesRegions = Company_Manager.CompanySalesRegions(company);
            foreach (CompanySalesRegion region in salesRegions)
            {
                var newRegion = new UnLinkedComboBoxTextAndIDViewModel(region.SalesRegionName, region.CompanySalesRegionID);
                BusinessRegions.Add(newRegion);
            }
        }

        /// <summary>
        /// Reads every setting from _farm into backing fields without calling the setters, so
        /// nothing is reloaded or saved while loading, then raises all the notifications together.
        /// It runs from SetFarm and again after each Update event for this farm.
        /// </summary>
        private void UpdateFarmInfo()
        {
            RefreshFarmTimeZones();
            _timeZoneID = _farm.TimeZone;
            // Uses the first entry whose ID matches. The fixed entries come first, so a farm
            // stored as "Mountain Standard Time" shows "Alberta" rather than the system display
            // text. An ID with no match is shown as the raw ID.
            List<FarmSettings_TimeZone_ViewModel> tmpTimeZones = TimeZones.Where(t => t.TimeZoneID == _timeZoneID).ToList();
            if (tmpTimeZones.Count > 0)
            {
                timeZone = tmpTimeZones[0].TimeZoneDescription;
            }
            else
            {
                timeZone = _timeZoneID;
            }
            _shortFarmName = _farm.ShortFarmName;
            _fileSyncDirectoryName = _farm.FileSyncDirectoryName;
            // An empty stored country falls back to "Canada", which in turn makes
            // StateProvinceLabel read "Province".
            _country = _country = _farm.Country == "" ? "Canada" : _farm.Country;
            _province = _farm.Province;
            _city = _farm.City;
            _utmZone = _farm.UTMZone;
            _yardLandLocation = _farm.YardLandLocation;
            _generalNotes = _farm.GeneralNotes;
            _soilTestPrefix = _farm.SoilTestPrefix;
            _soilTestSampleDepth0 = _farm.SoilTestSampleDepth0;
            _soilTestSampleDepth1 = _farm.SoilTestSampleDepth1;
            _soilTestSampleUnit = _farm.SoilTestSampleUnit;
            // The stored number becomes text with ToString, in the form the
            // PolygridSoilTestAreaPerSampleDefaut setter later parses.
            _polygridSoilTestAreaPerSampleDefaut = _farm.PolygridSoilTestAreaPerSampleDefault.ToString();
            _polygridSoilTestSampleLocationSelectionStrategyDefault = _farm.PolygridSoilTestSampleLocationSelectionStrategyDefault;

            _acresUnit = _farm.AcresUnit;

            RaisePropertyChanged("ShortFarmName");
            RaisePropertyChanged("TimeZone");
            RaisePropertyChanged("FileSyncDirectoryName");
            RaisePropertyChanged("Country");
            RaisePropertyChanged("StateProvinceLabel");
            RaisePropertyChanged("Province");
            RaisePropertyChanged("City");
            RaisePropertyChanged("YardLandLocation");
            RaisePropertyChanged("GeneralNotes");
            RaisePropertyChanged("SoilTestPrefix");
            RaisePropertyChanged("SoilTestSampleDepth0");
            RaisePropertyChanged("SoilTestSampleDepth1");
            RaisePropertyChanged("SoilTestSampleUnit");
            RaisePropertyChanged("PolygridSoilTestAreaPerSampleDefaut");
            RaisePropertyChanged("PolygridSoilTestSampleLocationSelectionStrategyDefault");
            RaisePropertyChanged("AcresUnit");
            RaisePropertyChanged("RowSpacingValue");
            RaisePropertyChanged("RowSpacingUnit");

            // HeaderText uses _farmName, which this method never changes; the name itself is
            // loaded in SetFarm.
            UpdateHeaderText(_farmName);

            Company serviceProvider = _farm.PrimaryServiceProvider;
            // A missing provider, or one not in the database, shows as empty text.
            if (serviceProvider != null && serviceProvider.ExistsInDatabase)
            {
                ServiceProvider = serviceProvider.CompanyName;
            }
            else
            {
                ServiceProvider = "";
            }
            RefreshServiceProviders();

            Company owner = _farm.OwnedByCompany;
            // The address list is cleared and rebuilt from the owning company's addresses, one
            // view model per address.
            ViewModelBase_Manager.ClearBindingList(GrowerAddresses);
            foreach (CompanyAddress growerAddress in Company_Manager.CompanyAddresses(owner))
            {
                var vm = new FarmSettings_CompanyAddress_View_ViewModel();
                vm.SetCompanyAddress(this.App, clientDeviceUser, growerAddress);
                GrowerAddresses.Add(vm);
            }

            //find this farms Sales Region
            CompanyFarmSetting companyFarmSetting = CompanyFarmSetting_Manager.CompanyFarmSetting(company, _farm);
            var tmpCompanySalesRegion = "";
            if (companyFarmSetting != null && companyFarmSetting.ExistsInDatabase)
            {
                if (companyFarmSetting.CompanySalesRegionID != Guid.Empty)
                {
                    CompanySalesRegion companySalesRegion = new CompanySalesRegion(company.DBInfo, companyFarmSetting.CompanySalesRegionID);
                    if (companySalesRegion.ExistsInDatabase)
                    {
                        tmpCompanySalesRegion = companySalesRegion.SalesRegionName;
                    }
                }
            }
            BusinessRegion = tmpCompanySalesRegion;
        }

        private void UpdateHeaderText(string farmName)
        {
            this.HeaderText = "Farm Settings - " + farmName;
        }


        private ICommand addGrowerAddressCommand;
        public ICommand AddGrowerAddressCommand
        {
            get
            {
                return addGrowerAddressCommand ?? (addGrowerAddressCommand = new DelegateCommand(AddGrowerAddressAction));
            }
        }

        /// <summary>
        /// Creates an empty address with a new ID and links it to the owning company.
        /// GrowerAddresses is not changed here; entries are added to it in UpdateFarmInfo and in
        /// the Create case of On_CompanyAddress_Event.
        /// </summary>
        private void AddGrowerAddressAction()
        {
            Address address = new Address(_farm.DBInfo);
            address.AddressID = Guid.NewGuid();
            var an = new CompanyAddress(_farm.DBInfo);
            an.CompanyID = _farm.OwnedByCompanyID;
            an.AddressID = address.AddressID;
            an.Save();
            address.Save();
        }



        /// <summary>
        /// Skips registration when SubscribedToEvents is already set. WeakEventManager holds the
        /// handlers weakly, so the event source does not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);

                WeakEventManager<CREventSource, CompanyAddress_EventArgs>.AddHandler(App.crNotificationSource, "CompanyAddress_Event", On_CompanyAddress_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);

                WeakEventManager<CREventSource, CompanyAddress_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyAddress_Event", On_CompanyAddress_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Reacts only to Update events for the loaded farm: it reloads the record and reapplies
        /// every field, which replaces any displayed values. All other verbs, and events for other
        /// farms, are ignored.
        /// </summary>
        private void On_Farm_Event(object Source, Farm_EventArgs args)
        {
            if (_farm is null) { return; }
            if (_farm.FarmID != args.FarmID) { return; }

            CREventTypeVerb verb = args.EventTypeVerb;
            switch (verb)
            {
                case CREventTypeVerb.Update: { _farm.Reload(); UpdateFarmInfo(); break; }
                default: { break; }
            }
        }

        /// <summary>
        /// Filters events by the farm's owning company, then adds, refreshes or removes the
        /// matching address view model according to the verb.
        /// </summary>
        public void On_CompanyAddress_Event(object Source, CompanyAddress_EventArgs args)
        {
            if (_farm is not null)
            {
                if (_farm.OwnedByCompanyID == args.CompanyID)
                {
                    CREventTypeVerb verb = args.EventTypeVerb;
                    switch (verb)
                    {
                        case CREventTypeVerb.Create:
                            {
                                CompanyAddress companyaddress = new CompanyAddress(_farm.DBInfo, args.CompanyAddressID);
                                FarmSettings_CompanyAddress_View_ViewModel VM = new FarmSettings_CompanyAddress_View_ViewModel();
                                VM.SetCompanyAddress(App, clientDeviceUser, companyaddress);
                                GrowerAddresses.Add(VM);
                                break;
                            }
                        case CREventTypeVerb.Update:
                            {
                                ViewModelBase_Manager.RefreshMatchingItems(GrowerAddresses, args.CompanyAddressID);
                                break;
                            }
                        case CREventTypeVerb.Destroy:
                            {
                                ViewModelBase_Manager.RemoveMatchingItems(GrowerAddresses, args.CompanyAddressID);
                                break;
                            }
                        default: { break; }
                    }
                }
            }

        }

        /// <summary>
        /// Puts three fixed entries at the top, then every system time zone, shown as the ID
        /// followed directly by the display name in parentheses. The fixed IDs therefore also
        /// appear again further down the list.
        /// </summary>
        private void RefreshFarmTimeZones()
        {
            ViewModelBase_Manager.ClearBindingList(TimeZones);

            var vm1 = new FarmSettings_TimeZone_ViewModel();
            vm1.SetTimeZone("Canada Central Standard Time", "Saskatchewan");
            TimeZones.Add(vm1);

            var vm2 = new FarmSettings_TimeZone_ViewModel();
            vm2.SetTimeZone("Central Standard Time", "Manitoba");
            TimeZones.Add(vm2);

            var vm3 = new FarmSettings_TimeZone_ViewModel();
            vm3.SetTimeZone("Mountain Standard Time", "Alberta");
            TimeZones.Add(vm3);

            TimeZoneInfo[] tmpTimeZones = TimeZoneInfo.GetSystemTimeZones().ToArray();
            foreach (TimeZoneInfo timeZone in tmpTimeZones)
            {
                string displayName = timeZone.Id + "(" + timeZone.DisplayName + ")";
                var vm = new FarmSettings_TimeZone_ViewModel();
                vm.SetTimeZone(timeZone.Id, displayName);
                TimeZones.Add(vm);
            }
        }

        /// <summary>
        /// The first choice always pairs "No Service Provider" with Guid.Empty. A user whose
        /// company is a consultant group also gets that company as a choice.
        /// </summary>
        private void RefreshServiceProviders()
        {
            ViewModelBase_Manager.ClearBindingList(ServiceProviders);
            Company userCompany = this.clientDeviceUser.Contact.Company;
            ServiceProviders.Add(new UnLinkedComboBoxTextAndIDViewModel("No Service Provider", Guid.Empty));

            if (userCompany.CompanyType == "Consultant Group")
            {
                ServiceProviders.Add(new UnLinkedComboBoxTextAndIDViewModel(userCompany.CompanyName, userCompany.CompanyID));
            }
        }

        private RelayCommand<ViewModelBaseWPF> chooseTimeZoneCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseTimeZoneCommand
        {
            get
            {
                return chooseTimeZoneCommand ?? (chooseTimeZoneCommand = new RelayCommand<ViewModelBaseWPF>(ChooseTimeZoneAction));
            }
        }

        /// <summary>
        /// Anything other than a time zone view model is ignored. The ID is stored before the
        /// description is assigned because the TimeZone setter saves _timeZoneID.
        /// </summary>
        private async Task ChooseTimeZoneAction(ViewModelBaseWPF timeZoneViewModel)
        {
            if (timeZoneViewModel != null && timeZoneViewModel is FarmSettings_TimeZone_ViewModel)
            {
                FarmSettings_TimeZone_ViewModel tmpVM = (FarmSettings_TimeZone_ViewModel)timeZoneViewModel;
                _timeZoneID = tmpVM.TimeZoneID;
                this.TimeZone = tmpVM.TimeZoneDescription;
            }
        }

        private DelegateCommand viewFarmPointsCommand;
        public DelegateCommand ViewFarmPointsCommand
        {
            get
            {
                return viewFarmPointsCommand ?? (viewFarmPointsCommand = new DelegateCommand(ViewFarmPointsAction));
            }
        }
        /// <summary>
        /// Opens the points view as a tab when this view model has a TabbedView, and as a dialog
        /// otherwise.
        /// </summary>
        private void ViewFarmPointsAction()
        {
            if (TabbedView is not null)
            {
                gdt.DisplayFarmPointsView(TabbedView, _farm);
            }
            else
            {
                gdt.DisplayFarmPointsDialog(_farm);
            }
            return;
        }


        public RelayCommand<ViewModelBaseWPF> ChooseServiceProviderCommand
        {
            get
            {
                // A new command is created on every read. Choosing "No Service Provider" stores
                // Guid.Empty as the provider ID.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
                {
                    if (viewModel != null && viewModel is UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var serviceProvider = viewModel as UnLinkedComboBoxTextAndIDViewModel;
                        ServiceProvider = serviceProvider.Text;
                        _farm.Reload();
                        if (_farm.PrimaryServiceProviderID != serviceProvider.ID)
                        {
                            _farm.PrimaryServiceProviderID = serviceProvider.ID;
                            gds.Save(_farm);
                        }
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseBusinessRegionCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
                {

                    if (viewModel != null && viewModel is UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var businessRegion = viewModel as UnLinkedComboBoxTextAndIDViewModel;
                        // A setting that does not exist yet is created here for this company and
                        // farm; it is written only if the chosen region differs from its current
                        // one.
                        CompanyFarmSetting companyFarmSetting = CompanyFarmSetting_Manager.CompanyFarmSetting(company, _farm);
                        if (companyFarmSetting == null)
                        {
                            companyFarmSetting = new CompanyFarmSetting(_farm.DBInfo);
                            companyFarmSetting.CompanyID = company.CompanyID;
                            companyFarmSetting.FarmID = _farm.FarmID;
                        }
                        if (companyFarmSetting != null)
                        {
                            if (companyFarmSetting.CompanySalesRegionID != businessRegion.ID)
                            {
                                companyFarmSetting.CompanySalesRegionID = businessRegion.ID;
                                companyFarmSetting.Save();
                                // The displayed region changes only when a save happened, so
                                // choosing the current region again leaves both the display and
                                // the record untouched.
                                BusinessRegion = businessRegion.Text;
                            }
                        }
                    }
                });
            }
        }




        /// <summary>
        /// Empties the picker lists and the subscription handle list before the base class
        /// disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(TimeZones);
            ViewModelBase_Manager.ClearBindingList(ServiceProviders);
            ViewModelBase_Manager.ClearBindingList(BusinessRegions);
            ViewModelBase_Manager.ClearList(_subscriptionDisposables);

            base.Dispose();
        }
    }

}
