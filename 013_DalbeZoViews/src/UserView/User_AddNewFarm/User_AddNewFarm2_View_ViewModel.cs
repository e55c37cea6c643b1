/*
 * Drives a form for creating a farm. SetClientDeviceUser fills the time-zone and grower pick lists
 * and the default area unit; the choose commands copy a picked entry into the form; the add
 * command sends the farm to the server. The user either picks an existing grower or enters a
 * farmer's name and email for a new one, and AddButtonEnabled and FarmerInfoSectionVisible follow
 * that choice. After a successful create, the user is subscribed to the new farm, a sync window
 * opens and the tab closes. A failure is reported in a message box, and Dispose clears both pick
 * lists.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo;
using Microsoft.Extensions.DependencyInjection;
using System.ServiceProcess;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.UserView.User_AddNewFarm
{
    [SRDITransient]
    public class User_AddNewFarm2_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Tells the base class which view to show for this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(User_AddNewFarm2_View);
        }

        /// <summary>
        /// Filled by RefreshFarmTimeZones: a default Saskatchewan entry first, then one entry per
        /// system time zone.
        /// </summary>
        public BindingList<User_AddNewFarm_TimeZone_ViewModel> TimeZones { get; set; } = new BindingList<User_AddNewFarm_TimeZone_ViewModel>();

        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
                // The farm name feeds AddButtonEnabled, so its change is raised as well.
                RaisePropertyChanged("AddButtonEnabled");
            }
        }
        public BindingList<User_AddNewFarm_Grower_ViewModel> Growers { get; set; } = new BindingList<User_AddNewFarm_Grower_ViewModel>();

        public string GrowerName
        {
            get { return _growerName; }
            set
            {
                _growerName = value;
                // Display text only; the grower sent to the server is the id in _growerId, set by
                // ChooseGrowerAction.
                RaisePropertyChanged("GrowerName");
            }
        }

        public string TimeZone
        {
            get { return _timeZone; }
            set
            {
                _timeZone = value;
                RaisePropertyChanged("TimeZone");
                RaisePropertyChanged("AddButtonEnabled");
            }
        }

        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                RaisePropertyChanged("Country");
                RaisePropertyChanged("AddButtonEnabled");
            }
        }

        public string AcresUnit
        {
            get { return _acresUnit; }
            set
            {
                _acresUnit = value;
                RaisePropertyChanged("AcresUnit");
                RaisePropertyChanged("AddButtonEnabled");
            }
        }
        public string FarmerEmailAddress
        {
            get { return _farmerEmailAddress; }
            set
            {
                _farmerEmailAddress = value;
                RaisePropertyChanged("FarmerEmailAddress");
                RaisePropertyChanged("AddButtonEnabled");
            }
        }
        public string FarmerFirstName
        {
            get { return _farmerFirstName; }
            set
            {
                _farmerFirstName = value;
                RaisePropertyChanged("FarmerFirstName");
                RaisePropertyChanged("AddButtonEnabled");
            }
        }
        public string FarmerLastName
        {
            get { return _farmerLastName; }
            set
            {
                _farmerLastName = value;
                RaisePropertyChanged("FarmerLastName");
                RaisePropertyChanged("AddButtonEnabled");
            }
        }

        /// <summary>
        /// Needs a farm name and either an existing grower or all three farmer fields. Example:
        /// farm "North" with a grower picked gives true; farm "North" with no grower and a last
        /// name of "" gives false; an empty farm name gives false. Only the empty string counts as
        /// blank, so a null value passes.
        /// </summary>
        public bool AddButtonEnabled
        {
            get
            {
                bool added = false;
                if (_farmName != "")
                {
                    if (_growerId != Guid.Empty)
                    {
                        added = true;
                    }

                    if (!added)
                    {
                        added = (_farmerEmailAddress != "" && FarmerFirstName != "" && _farmerLastName != "");
                    }
                }
                return added;
            }
        }

        public bool FarmerInfoSectionVisible
        {
            // The farmer name and email fields are needed only when the "Add New Grower" entry is
            // chosen.
            get { return _growerId == Guid.Empty; }
        }

        string _farmName = "";
        /// <summary>
        /// Guid.Empty means no existing grower is chosen and a new one will be created from the
        /// farmer fields.
        /// </summary>
        Guid _growerId = Guid.Empty;
        string _growerName = "Add New Grower";
        /// <summary>
        /// _timeZoneId is what is sent to the server and _timeZone is only the shown text; both
        /// defaults match the first entry RefreshFarmTimeZones adds, and ChooseTimeZoneAction keeps
        /// them paired.
        /// </summary>
        string _timeZoneId = "Canada Central Standard Time";
        string _timeZone = "Saskatchewan";
        string _country = "Canada";
        string _acresUnit = "acres";
        string _farmerEmailAddress = "";
        string _farmerFirstName = "";
        string _farmerLastName = "";
        /// <summary>
        /// The user's contact, kept so ChooseGrowerAction can load the chosen grower company from
        /// the same database.
        /// </summary>
        Contact _contact;
        ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly IServiceProvider _serviceProvider;

        public User_AddNewFarm2_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            App = app;
            _contact = clientDeviceUser.Contact;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Call before the form is used: it fills both lists, sets the header and takes the area
        /// unit from the user's own company through the setter, so bindings update.
        /// </summary>
        public void SetClientDeviceUser()
        {
            RefreshFarmTimeZones();
            RefreshGrowers();
            AcresUnit = _clientDeviceUser.Contact.Company.AcresUnit;
            HeaderText = "Create New Farm";
        }

        private void RefreshFarmTimeZones()
        {
            // Clears first so repeated calls do not duplicate entries.
            ViewModelBase_Manager.ClearBindingList(TimeZones);

            string _timeZoneDescription = "Saskatchewan";
            User_AddNewFarm_TimeZone_ViewModel timeZoneViewModel = new User_AddNewFarm_TimeZone_ViewModel();
            // The default entry uses a plain description, so the same id can appear again later in
            // the list with the id-and-display-name description.
            timeZoneViewModel.SetTimeZone("Canada Central Standard Time", _timeZoneDescription);
            TimeZones.Add(timeZoneViewModel);

            foreach (var timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                // Example format: id "X" with display name "Y" gives "X(Y)", with no space.
                string timeZoneDescription = timeZone.Id + "(" + timeZone.DisplayName + ")";

                User_AddNewFarm_TimeZone_ViewModel timeZoneViewModel1 = new User_AddNewFarm_TimeZone_ViewModel();
                timeZoneViewModel1.SetTimeZone(timeZone.Id, timeZoneDescription);
                TimeZones.Add(timeZoneViewModel1);
            }
        }

        private void RefreshGrowers()
        {
            ViewModelBase_Manager.ClearBindingList(Growers);

            User_AddNewFarm_Grower_ViewModel growerViewModel0 = new User_AddNewFarm_Grower_ViewModel();
            // The Guid.Empty entry stands for "Add New Grower", which ChooseGrowerAction handles
            // as no existing grower.
            growerViewModel0.SetGrower(Guid.Empty, "Add New Grower");
            Growers.Add(growerViewModel0);

            List<Company> growers = ClientDeviceUserManager.Growers(_clientDeviceUser, true);

            foreach (Company grower in growers)
            {
                // Deleted grower companies are left out of the list.
                if (grower.Deleted == false)
                {
                    User_AddNewFarm_Grower_ViewModel growerViewModel = new User_AddNewFarm_Grower_ViewModel();
                    growerViewModel.SetGrower(grower.CompanyID, grower.CompanyName);
                    Growers.Add(growerViewModel);
                }
            }
        }

        public ICommand AddButtonCommand
        {
            get
            {
                // A new command object is built on every read rather than cached.
                return new DelegateCommand(
                    async () =>
                    {
                        // Loading is cleared again on both the success and the failure path.
                        Loading = true;

                        // Both pick-list choices are covered here: the grower's name for an
                        // existing grower, or the farm name for a new one, sent as the final
                        // argument. This local is separate from the field _farmerLastName, which
                        // is also sent.
                        string farmerLastName = GrowerName;
                        if (_growerId == Guid.Empty)
                        {
                            farmerLastName = _farmName;
                        }

                        // The sync folder name is the farm name with characters not allowed in
                        // that folder name removed.
                        String fileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(_farmName);

                        ConsultantCreateFarmResultDTO consultantCreateFarmResultDTO = await ConsultantCreateFarmRequest.ConsultantCreateFarm(
                        _serverConnection, _farmName, "", _timeZoneId, _country, _acresUnit, fileSyncDirectoryName, _farmerFirstName, _farmerLastName, _farmerEmailAddress.Trim(), _growerId, farmerLastName);

                        // The subscribe, sync and close steps run only when the server reports no
                        // errors.
                        if (!consultantCreateFarmResultDTO.Errors)
                        {
                            // Subscribes the user to the new farm only, so the sync that follows
                            // brings it down.
                            await SubscribeToFarmsRequest.SyncSubscribeToFarms(_serverConnection, new List<Guid> { consultantCreateFarmResultDTO.FarmID }, "");

                            // Resolves the sync view model from the service provider and shows it
                            // in its own resizable 1000 by 700 window, with no close button on its
                            // tab.
                            var syncView = _serviceProvider.GetRequiredService<SyncView_ViewModel>();
                            syncView.SetApp(true);
                            syncView.ShowTabCloseButton = false;
                            App.DisplayWPFTabbedWindow(true, "Sync", ResizeMode.CanResizeWithGrip, syncView, 1000, 700);
                            Loading = false;
                            // Closes this form only after the sync window has been opened.
                            CloseTab();
                        }
                        else
                        {
                            Loading = false;
                            // On failure the tab stays open with the entered values, so the user
                            // can try again.
                            System.Windows.Forms.MessageBox.Show("Error: Failed to create farm!");
                        }
                    }
                    );
            }
        }

        RelayCommand<ViewModelBaseWPF> chooseTimeZoneCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseTimeZoneCommand
        {
            // Created on first read and reused afterwards.
            get { return chooseTimeZoneCommand ??= new RelayCommand<ViewModelBaseWPF>(ChooseTimeZoneAction); }
        }
        private async Task ChooseTimeZoneAction(ViewModelBaseWPF timeZoneViewModel)
        {
            // Null or an item of any other type is ignored.
            if (timeZoneViewModel == null)
                return;

            if (timeZoneViewModel is not User_AddNewFarm_TimeZone_ViewModel)
                return;

            User_AddNewFarm_TimeZone_ViewModel timeZone = (User_AddNewFarm_TimeZone_ViewModel)timeZoneViewModel;
            TimeZone = timeZone.TimeZoneDescription;
            // Sets the shown text and the id together, so the id sent on create matches the text
            // on screen.
            _timeZoneId = timeZone.TimeZoneID;
        }

        RelayCommand<ViewModelBaseWPF> chooseGrowerCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseGrowerCommand
        {
            get { return chooseGrowerCommand ??= new RelayCommand<ViewModelBaseWPF>(ChooseGrowerAction); }
        }
        private async Task ChooseGrowerAction(ViewModelBaseWPF growerViewModel)
        {
            if (growerViewModel == null)
                return;

            if (growerViewModel is not User_AddNewFarm_Grower_ViewModel)
                return;

            User_AddNewFarm_Grower_ViewModel grower = (User_AddNewFarm_Grower_ViewModel)growerViewModel;
            GrowerName = grower.GrowerName;
            _growerId = grower.CompanyID;
            // FarmerInfoSectionVisible depends on _growerId, so its change is raised after the id
            // is set.
            RaisePropertyChanged("FarmerInfoSectionVisible");

            // For "Add New Grower" the area unit keeps its current value.
            if (_growerId == Guid.Empty)
                return;

            // Loads the chosen grower company by id; if it is not in the database, the area unit
            // stays as it was.
            Company company = new Company(_contact.DBInfo, _growerId);
            if (!company.ExistsInDatabase)
                return;

            // Goes through the setter so the bound unit updates.
            AcresUnit = company.AcresUnit;
        }

        public ICommand CancelButtonCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        // Closes the tab without sending anything to the server.
                        CloseTab();
                    }
                    );
            }
        }

        public override void Dispose()
        {
            // Empties both pick lists before the base dispose runs.
            ViewModelBase_Manager.ClearBindingList(TimeZones);
            ViewModelBase_Manager.ClearBindingList(Growers);

            base.Dispose();
        }
    }
}
