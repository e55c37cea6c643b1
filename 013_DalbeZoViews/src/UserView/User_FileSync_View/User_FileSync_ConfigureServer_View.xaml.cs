/*
 * Lets the user pick the company and its farms, then either set up file sync directories for them
 * on the server or check their existing file sync configuration. The parent view model builds one
 * transient row view model per entry in SetApp: the company first, then each farm. Each row keeps
 * a back-reference to the parent. Changing a row's selection calls back into the parent, which
 * enables the buttons only while nothing is in progress and at least one row is selected.
 * Configure works through the selected rows one at a time on a background task that can stop
 * between rows, while Check runs synchronously and writes each row's result text directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.AutoUpdates;
using CropRecordsPCL.FileSync;
using Microsoft.Extensions.DependencyInjection;
using JalmeDor.Core.Blazor;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    public partial class User_FileSync_ConfigureServer_View : UserControl
    {
        public User_FileSync_ConfigureServer_View()
        {
            InitializeComponent();
        }
    }
    public partial class User_FileSync_ConfigureServer_View_Row : UserControl
    {
        public User_FileSync_ConfigureServer_View_Row()
        {
            InitializeComponent();
        }
    }
    /// <summary>
    /// One selectable line in the list, holding either a company or a farm. SetCompany or SetFarm
    /// fills RowType and RowName, and the parent's actions write status text into ConfigResult.
    /// </summary>
    [SRDITransient]
    public class User_FileSync_ConfigureServer_View_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The Set methods each fill one of farm and company. The parent tests each field for null
        /// to choose the server call or check for the row.
        /// </summary>
        public Farm_Desktop farm;
        public Company company;
        /// <summary>
        /// Null until SetCompany or SetFarm is called, so selection changes made before then
        /// refresh no buttons.
        /// </summary>
        private User_FileSync_ConfigureServer_View_ViewModel parentviewModel;
        private string _rowName;
        private string _rowtype;
        private string _configResult;
        private bool _isSelected;

        public void SetCompany(Company company, User_FileSync_ConfigureServer_View_ViewModel parentviewModel)
        {
            this.parentviewModel = parentviewModel;
            this.company = company;
            RowType = "Company";
            RowName = company.CompanyName;
        }
        public void SetFarm(Farm_Desktop farm, User_FileSync_ConfigureServer_View_ViewModel parentviewModel)
        {
            this.parentviewModel = parentviewModel;
            this.farm = farm;
            RowType = "Farm";
            RowName = farm.FarmName;
        }

        /// <summary>
        /// Needs SetCompany or SetFarm to have been called first, because a row without a farm
        /// reloads its company with no null check.
        /// </summary>
        public override void Refresh()
        {
            if (farm != null)
            {
                // For a farm row, the farm is reloaded and the name is read again; a company row
                // reloads its company and stays a company row.
                farm.Reload();
                // Calling SetFarm again reads FarmName after the reload and raises change
                // notifications for RowType and RowName.
                SetFarm(farm, parentviewModel);
            }
            else
            {
                company.Reload();
                SetCompany(company, parentviewModel);
            }
        }

        public string RowName { get { return _rowName; } set { _rowName = value; OnPropertyChanged("RowName"); } }
        public string RowType { get { return _rowtype; } set { _rowtype = value; OnPropertyChanged("RowType"); } }
        public string ConfigResult { 
            get { return _configResult; } 
            set { 
                _configResult = value; OnPropertyChanged("ConfigResult"); 
            } }

        public User_FileSync_ConfigureServer_View_Row_ViewModel(CropRecordsApp app)
        {
            App = app;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Every change makes the parent rescan all rows, so SelectAll over N rows runs N
            // scans.
            set { 
                _isSelected = value; 
                OnPropertyChanged("IsSelected");
                // Notify parent view model to update button state
                parentviewModel?.RefreshButtonsEnabled();
            }
        }
    }
    /// <summary>
    /// Owns the row list bound to the view and the cancellation source for the current configure
    /// run. SetApp must run before the commands have any rows to act on.
    /// </summary>
    [SRDITransient]
    public class User_FileSync_ConfigureServer_View_ViewModel : ViewModelBase
    {
        private CRFileSyncClient _fileSyncClient;
        private IServiceProvider _serviceProvider;
        private UserGrowersView_TabNavigator _userGrowersViewTabNavigator;
        private ClientDeviceUser _deviceUser;
        private Company _company;
        private ClientDeviceUser _clientDeviceUser;
        public BindingList<User_FileSync_ConfigureServer_View_Row_ViewModel> FarmViewModels { get; set; }
        private string _companyName;
        private bool _inProgress;
        private bool _buttonsEnabled;
        private CancellationTokenSource cancellationTokenSource;

        public User_FileSync_ConfigureServer_View_ViewModel(IAutoUpdateChecker autoUpdateChecker, CRFileSyncClient fileSyncClient, IServiceProvider serviceProvider, UserGrowersView_TabNavigator userGrowersViewTabNavigator, ClientDeviceUser clientDeviceUser)
        {
            _fileSyncClient = fileSyncClient;
            _serviceProvider = serviceProvider;
            _userGrowersViewTabNavigator = userGrowersViewTabNavigator;
            _deviceUser = clientDeviceUser;
            // Both fields hold the same injected user. SetApp reads the company through one field
            // and the farm list through the other.
            this._clientDeviceUser = _deviceUser;
            FarmViewModels = new BindingList<User_FileSync_ConfigureServer_View_Row_ViewModel>();
            _companyName = "";
            // A source exists from construction, so CancelProcessingAction can be called before
            // any run. Each configure or check run replaces it.
            cancellationTokenSource = new CancellationTokenSource();
        }

        public override Type WPFViewType()
        {
            return typeof(User_FileSync_ConfigureServer_View);
        }

        public string CompanyName { get { return _companyName; } }
        public bool InProgress
        {
            get { return _inProgress; }
            set
            {
                _inProgress = value;
                RaisePropertyChanged("InProgress");
                RefreshButtonsEnabled();
            }
        }

        public bool ButtonsEnabled
        {
            get { return _buttonsEnabled; }
            set
            {
                _buttonsEnabled = value;
                RaisePropertyChanged("ButtonsEnabled");
            }
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            // The company is also stored in _company so that EditGrowersAction can later open the
            // growers view for it.
            Company company = _company = this._clientDeviceUser.Contact.Company;
            base.HeaderText = "Configure File Sync";
            // Wait blocks the calling thread until the sync client setup finishes, so rows are
            // built only after setup completes.
            _fileSyncClient.Setup(null).Wait();
            // Clearing first means a repeated SetApp call rebuilds the list rather than appending
            // duplicates.
            ViewModelBase_Manager.ClearBindingList(FarmViewModels);
            // Each GetRequiredService call returns a new row instance because the row type is
            // marked transient.
            var rowViewModel = _serviceProvider.GetRequiredService<User_FileSync_ConfigureServer_View_Row_ViewModel>();
            rowViewModel.SetCompany(company, this);
            this.FarmViewModels.Add(rowViewModel);

            var farms = ClientDeviceUserManager.Farms(_deviceUser, true, true, true);
            foreach (var farm in farms)
            {
                var rowViewModel2 = _serviceProvider.GetRequiredService<User_FileSync_ConfigureServer_View_Row_ViewModel>();
                rowViewModel2.SetFarm(farm, this);
                this.FarmViewModels.Add(rowViewModel2);
            }

            // New rows start unselected, so this leaves the buttons disabled. For example, a
            // company plus three farms gives four unselected rows and ButtonsEnabled false.
            RefreshButtonsEnabled();
        }

        public void RefreshButtonsEnabled()
        {
            // Buttons are enabled only if not in progress and at least one item is selected
            if (_inProgress)
            {
                ButtonsEnabled = false;
                return;
            }

            // The scan stops at the first selected row. For example, with rows unselected,
            // selected, unselected, it breaks on the second row and enables the buttons.
            bool hasSelection = false;
            foreach (var rowViewModel in this.FarmViewModels)
            {
                if (rowViewModel.IsSelected)
                {
                    hasSelection = true;
                    break;
                }
            }

            ButtonsEnabled = hasSelection;
        }

        private ICommand configureCommand;
        public ICommand ConfigureCommand
        {
            get { if (configureCommand == null) configureCommand = new CropRecordsWPF.DelegateCommand(new Action(this.ConfigureAction)); return configureCommand; }
        }
        /// <summary>
        /// The command binds to this overload, which fixes the version at 2. The version is passed
        /// on only for farm rows.
        /// </summary>
        public void ConfigureAction()
        {
            ConfigureAction(version: 2);
        }

        private void ConfigureAction(int version)
        {
            // The call does nothing while InProgress is true, so two runs never interleave their
            // writes to the same rows.
            if (InProgress == false)
            {
                InProgress = true; // Set in progress to disable buttons during operation
                foreach (var rowViewModel in this.FarmViewModels)
                {
                    rowViewModel.ConfigResult = ""; // Clear previous results
                }
                foreach (var rowViewModel in this.FarmViewModels)
                {
                    if (rowViewModel.IsSelected)
                    {
                        // Marking selected rows as pending lets the continuation tell which rows
                        // the loop never reached.
                        rowViewModel.ConfigResult = "Pending Configuration...";
                    }
                }

                // Create new cancellation token source for this operation
                cancellationTokenSource = new CancellationTokenSource();
                // The token is captured here, so a later run that replaces cancellationTokenSource
                // does not affect this loop.
                var cancellationToken = cancellationTokenSource.Token;

                // Run operation in background thread to avoid UI blocking
                Task.Run(async () =>
                {
                    foreach (var rowViewModel in this.FarmViewModels)
                    {
                        // Check if cancellation was requested
                        if (cancellationToken.IsCancellationRequested)
                        {
                            // Cancellation is checked only before each row. A row already awaiting
                            // its server call finishes, and the rows after it stay pending.
                            break;
                        }

                        if (rowViewModel.IsSelected)
                        {
                            if (rowViewModel.company != null)
                            {
                                var company = rowViewModel.company;
                                rowViewModel.ConfigResult = "Configuring...";
                                // Company rows send only the CompanyID. These status writes and
                                // property change notifications happen on the pool thread running
                                // the task.
                                await _fileSyncClient.AddFileSyncDirectoriesForCompany(company.CompanyID);
                                rowViewModel.ConfigResult = "Configured";
                            }
                            if (rowViewModel.farm != null)
                            {
                                var farm = rowViewModel.farm;
                                rowViewModel.ConfigResult = "Configuring...";
                                await _fileSyncClient.AddFileSyncDirectoriesForFarm(farm.FarmID, version);
                                rowViewModel.ConfigResult = "Configured";
                            }
                        }
                    }
                }, cancellationToken).ContinueWith(t =>
                {
                    // This continuation runs on the UI thread (marshalled by TaskScheduler)
                    InProgress = false; // Re-enable buttons
                    // With no continuation options given, this runs whether the task completed,
                    // faulted or was cancelled. Any row still pending was never reached. For
                    // example, cancelling during row 2 of 4 selected rows leaves rows 3 and 4
                    // marked Cancelled.
                    foreach (var rowViewModel in this.FarmViewModels)
                    {
                        if (rowViewModel.ConfigResult == "Pending Configuration...")
                        {
                            rowViewModel.ConfigResult = "Cancelled.";
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext()); // Ensures continuation runs on UI thread
            }
        }

        private ICommand _checkConfigurationCommand;
        public ICommand CheckConfigurationCommand
        {
            get { if (_checkConfigurationCommand == null) _checkConfigurationCommand = new CropRecordsWPF.DelegateCommand(new Action(this.CheckConfigurationAction)); return _checkConfigurationCommand; }
        }
        public void CheckConfigurationAction()
        {
            // Every check runs synchronously on the calling thread, so InProgress is set and
            // cleared within this one call.
            if (InProgress == false)
            {
                InProgress = true; // Set in progress to disable buttons during operation

                // Create new cancellation token source for this operation
                cancellationTokenSource = new CancellationTokenSource();

                // Clear all previous results before starting
                foreach (var rowViewModel in this.FarmViewModels)
                {
                    rowViewModel.ConfigResult = "";
                }

                // Set initial status for selected items
                foreach (var rowViewModel in this.FarmViewModels)
                {
                    if (rowViewModel.IsSelected)
                    {
                        // The checks below overwrite this text before the method returns.
                        rowViewModel.ConfigResult = "Checking Configuration...";
                        if (rowViewModel.company != null)
                        {
                            List<string> errors = Company_Manager.CheckFileSyncConfiguration(rowViewModel.company);
                            // Each error string becomes one line of the row's result. An empty
                            // list means the configuration passed.
                            if (errors.Count > 0)
                            {
                                rowViewModel.ConfigResult = string.Join("\n", errors);
                            }
                            else
                            {
                                rowViewModel.ConfigResult = "Configuration Valid!";
                            }
                        }
                        if (rowViewModel.farm != null)
                        {
                            List<string> errors = Farm_Manager.CheckFileSyncConfiguration(rowViewModel.farm);
                            if (errors.Count > 0)
                            {
                                rowViewModel.ConfigResult = string.Join("\n", errors);
                            }
                            else
                            {
                                rowViewModel.ConfigResult = "Configuration Valid!";
                            }
                        }
                    }
                }

                InProgress = false; // Re-enable buttons
            }
        }

        private ICommand selectAllCommand;
        public ICommand SelectAllCommand
        {
            get { if (selectAllCommand == null) selectAllCommand = new CropRecordsWPF.DelegateCommand(new Action(this.SelectAllAction)); return selectAllCommand; }
        }
        public void SelectAllAction()
        {
            foreach (var rowViewModel in this.FarmViewModels)
            {
                // Each assignment triggers a button refresh through the row's setter.
                rowViewModel.IsSelected = true;
            }
        }

        private ICommand selectNoneCommand;
        public ICommand SelectNoneCommand
        {
            get { if (selectNoneCommand == null) selectNoneCommand = new CropRecordsWPF.DelegateCommand(new Action(this.SelectNoneAction)); return selectNoneCommand; }
        }

        public void SelectNoneAction()
        {
            foreach (var rowViewModel in this.FarmViewModels)
            {
                rowViewModel.IsSelected = false;
            }
        }

        private ICommand editGrowersCommand;
        public ICommand EditGrowersCommand
        {
            get { if (editGrowersCommand == null) editGrowersCommand = new CropRecordsWPF.DelegateCommand(new Action(this.EditGrowersAction)); return editGrowersCommand; }
        }
        public void EditGrowersAction()
        {
            // Opens the growers view inside the current tabbed view for the company captured in
            // SetApp.
            _userGrowersViewTabNavigator.DisplayUserGrowersView(TabbedView, _company);
        }

        /// <summary>
        /// Command to cancel ongoing processing
        /// </summary>
        private ICommand cancelProcessingCommand;
        public ICommand CancelProcessingCommand
        {
            get
            {
                if (cancelProcessingCommand == null)
                    cancelProcessingCommand = new CropRecordsWPF.DelegateCommand(new Action(this.CancelProcessingAction));
                return cancelProcessingCommand;
            }
        }

        /// <summary>
        /// Action to cancel processing by cancelling the token
        /// </summary>
        public void CancelProcessingAction()
        {
            // Cancels the source from the latest run. With no configure run active, this only
            // flags a source that the next run replaces.
            cancellationTokenSource?.Cancel();
        }

        public override void Dispose()
        {
            // The rows are released through the same ViewModelBase_Manager helper that SetApp uses
            // before refilling the list.
            ViewModelBase_Manager.ClearBindingList(this.FarmViewModels);
            base.Dispose();
        }
    }

}
