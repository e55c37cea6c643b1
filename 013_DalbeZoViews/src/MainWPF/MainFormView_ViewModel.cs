/*
 * Drives the main form's shell: the list of stored device users, the signed-in user's name, the
 * user picker popup, and menu commands that open informational tabs or web pages. SetApp must be
 * called first; it builds the tabbed view and its navigator, then loads the users, which selects
 * the first one. Each user selection, from that load or from the picker, goes through the
 * ClientDeviceUser setter, which updates the name text, calls SetCurrentUser and swaps in a
 * content view model resolved from that user's service provider. Menu commands reach their tab
 * navigators through the current content view model's tabbed view.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading.Tasks;
using CropRecordsClientDB;

using CropRecordsWPF;
using DalbeZo.Views.MainWPF.MainSelectUsers;

using System.Diagnostics;
using System.Collections.Generic;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using DalbeZo.Login;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.Login;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// A Data Context object to store locations for main form screens
    /// </summary>
    [SRDITransient]
    public class MainFormView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Rebuilt by LoadClientDeviceUsers with one wrapper per stored user, for the picker popup
        /// to bind to.
        /// </summary>
        public BindingList<Main_ClientDeviceUser_ViewModel> ClientDeviceUsersVMs { get; set; } = new BindingList<Main_ClientDeviceUser_ViewModel>();

        private TabbedView.Tab_Navigator navigator;

        private ClientDeviceUser _clientDeviceUser;
        ClientDeviceUser ClientDeviceUser
        {
            get => _clientDeviceUser; set
            {
                // Every assignment, even of the same user, reruns the whole chain, and
                // SetCurrentUser runs before UserChanged2, so the content lookup happens after
                // that call. A null user shows "Sign In", skips SetCurrentUser and leaves the
                // content view model null.
                _clientDeviceUser = value;
                UserNameText = _clientDeviceUser?.UserName ?? "Sign In";
                _clientDeviceUser?.SetCurrentUser(App);
                UserChanged2();
            }
        }

        private MainFormView_Content_ViewModel _mainFormViewContentViewModel;
        public MainFormView_Content_ViewModel MainFormViewContentViewModel
        {
            get => _mainFormViewContentViewModel;
            set
            {
                // Skips the notification when the same instance is assigned again, for example
                // null replacing null.
                if (Equals(value, _mainFormViewContentViewModel))
                {
                    return;
                }

                _mainFormViewContentViewModel = value;
                RaisePropertyChanged("MainFormViewContentViewModel");
            }
        }

        private string _userNameText = "Sign In";
        public string UserNameText { get { return _userNameText; } set { _userNameText = value; RaisePropertyChanged("UserNameText"); } }

        private bool _pickUserPopupExpanded;
        /// <summary>
        /// The setter raises no notification; the toggle and selection actions raise
        /// PickUserPopupExpanded themselves after setting it.
        /// </summary>
        public bool PickUserPopupExpanded { get { return _pickUserPopupExpanded; } set { _pickUserPopupExpanded = value; } }

        private ICommand _togglePickUserPopupExpandedCommand;
        public ICommand TogglePickUserPopupExpandedCommand
        {
            get
            {
                return _togglePickUserPopupExpandedCommand ?? (_togglePickUserPopupExpandedCommand = new DelegateCommand(TogglePickUserPopupExpandedAction));
            }
        }
        private void TogglePickUserPopupExpandedAction()
        {
            PickUserPopupExpanded = !PickUserPopupExpanded;
            OnPropertyChanged("PickUserPopupExpanded");
        }



        private RelayCommand<Main_ClientDeviceUser_ViewModel> _clientDevicesUserSelectedCommand;
        public RelayCommand<Main_ClientDeviceUser_ViewModel> ClientDevicesUserSelectedCommand
        {
            get
            {
                return _clientDevicesUserSelectedCommand ?? (_clientDevicesUserSelectedCommand = new RelayCommand<Main_ClientDeviceUser_ViewModel>(ClientDevicesUserSelectedAction));
            }
        }

        private async Task ClientDevicesUserSelectedAction(Main_ClientDeviceUser_ViewModel clientDeviceUserViewModel)
        {
            // A null parameter keeps the current user but still closes the popup.
            if (clientDeviceUserViewModel != null)
            {
                ClientDeviceUser = clientDeviceUserViewModel.ClientDeviceUser;
            }
            PickUserPopupExpanded = false;
            OnPropertyChanged("PickUserPopupExpanded");
        }

        public ICommand AboutCropRecordsCommand
        {
            get
            {
                // Unlike the cached commands above, this and the following menu commands build a
                // new command object on every read.
                return new DelegateCommand(AboutCropRecordsButtonPressed);
            }
        }

        public ICommand SystemInfoCommand
        {
            get
            {
                return new DelegateCommand(SystemInfoButtonPressed);
            }

        }

        public ICommand ReleaseNotesCommand
        {
            get
            {
                return new DelegateCommand(() => { System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "https://wiki.example/wiki/x/CoBPB", UseShellExecute = true }); });
            }

        }
        public ICommand ViewOnlineHelpCommand
        {
            get
            {
                return new DelegateCommand(() => { System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = "https://support.example", UseShellExecute = true }); });
            }

        }
        public ICommand ErrorLogsCommand
        {
            get
            {
                return new DelegateCommand(ErrorLogsButtonPressed);
            }
        }
        private void AboutCropRecordsButtonPressed()
        {
            // Does nothing when there is no content view model; GetRequiredService throws if the
            // navigator type is not registered with the user's provider. The next two handlers
            // follow the same pattern.
            TabbedView_ViewModel tabbedView = MainFormViewContentViewModel?.TabbedView;
            tabbedView?.CurrentUser.ServiceProvider.GetRequiredService<AboutCropRecordsView_TabNavigator>()?.DisplayAboutCropRecordsView(tabbedView);
        }
        private void SystemInfoButtonPressed()
        {
            TabbedView_ViewModel tabbedView = MainFormViewContentViewModel?.TabbedView;
            tabbedView?.CurrentUser.ServiceProvider.GetRequiredService<DiagnosticSystemInformationView_TabNavigator>()?.DisplayDiagnosticSystemInformationView(tabbedView);
        }
        private void ErrorLogsButtonPressed()
        {
            TabbedView_ViewModel tabbedView = MainFormViewContentViewModel?.TabbedView;
            tabbedView?.CurrentUser.ServiceProvider.GetRequiredService<ErrorLogs_View_Tab_Navigator>()?.ShowErrorLogs_Screen(tabbedView);
        }

        public MainFormView_ViewModel() : base()
        {
        }
        public void SetApp(CropRecordsApp app, System.Windows.Window parentWindow, TabbedView_View tabbedView_View)
        {
            // Order matters: ParentWindow and _tabbedView_View are stored before
            // LoadClientDeviceUsers runs, because selecting the first user calls UserChanged2,
            // which passes both of them to the new content view model.
            App = app;
            ParentWindow = parentWindow;
            _tabbedView_View = tabbedView_View;
            TabbedView = new TabbedView_ViewModel(App);
            // A null view is replaced by a new TabbedView_View for this tabbed view, but
            // _tabbedView_View above keeps the null, and that null is what later goes to content
            // view models.
            TabbedView.TabbedView_View = tabbedView_View ?? new TabbedView_View();
            this.TabbedView.ParentWindow = parentWindow;
            // The navigator and the tabbed view reference each other: the navigator lists the
            // tabbed view, and the tabbed view points back to the navigator.
            navigator = new TabbedView.Tab_Navigator(this.App);
            this.navigator.TabbedViews.Add(this.TabbedView);
            navigator.ParentWindow = ParentWindow;
            this.TabbedView.Tab_Navigator = this.navigator;
            LoadClientDeviceUsers();
        }
        private TabbedView_View _tabbedView_View;

        private void UserChanged2()
        {
            // The content view model comes from the selected user's own service provider, so each
            // user gets their own instance.
            // Set up before it is handed to the view, so the menu and the tabbed view bind to a
            // content view model that already has its tabbed view.
            var mainFormViewContentViewModel = _clientDeviceUser?.CurrentUser?.ServiceProvider?.GetRequiredService<MainFormView_Content_ViewModel>();
            mainFormViewContentViewModel?.SetApp(ParentWindow, _tabbedView_View);
            MainFormViewContentViewModel = mainFormViewContentViewModel;
        }
        private void LoadClientDeviceUsers()
        {
            // Cleared first so that repeated loads do not duplicate entries.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(ClientDeviceUsersVMs);
            List<ClientDeviceUser> clientDeviceUsers = LoginDBManager.ClientDeviceUsers(this.App.Data.LoginDB, new ClientDeviceUserLoginSettings()
            { JalmeDorLoginLauncher = new JalmeDorLoginLauncher_Desktop(App) });
            foreach (ClientDeviceUser clientDeviceUser in clientDeviceUsers)
            {
                Main_ClientDeviceUser_ViewModel clientDeviceUserViewModel = new Main_ClientDeviceUser_ViewModel(clientDeviceUser);
                ClientDeviceUsersVMs.Add(clientDeviceUserViewModel);
            }

            // Selects the first stored user automatically; with no stored users nothing is
            // selected and UserNameText keeps its current value.
            if (clientDeviceUsers.Count > 0)
            { ClientDeviceUser = clientDeviceUsers[0]; }
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
