/*
 * Lists the consultant groups returned by a server search and opens related dialogs and tabs.
 * SetApp stores the app and calls LoadData, which empties the list and starts a search with the
 * current SearchString. GetConsultantGroups fills ConsultantGroups with one row view model per
 * returned company, each created from the service provider, and sorts them before they are shown.
 * The commands do nothing until App is set, and they hand off to injected tab navigators or a
 * dialog window.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL;
using CropRecordsWPF;
using DalbeZo.Views.Admin.AdminCompanyFarmSamplingAccess;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using DalbeZo.Views.Admin;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupManagement_ViewModel : ViewModelBase
    {
        private string _searchString = "";
        private BindingList<AdminConsultantGroupManagement_ConsultantGroupList_ViewModel> _ConsultantGroups = new BindingList<AdminConsultantGroupManagement_ConsultantGroupList_ViewModel>();
        /// <summary>
        /// The text stays "Loading..." until a response arrives that is neither null nor flagged
        /// with errors.
        /// </summary>
        private string _noConsultantGroupsFoundText = "Loading...";

        private readonly ConsultantGroupSettings_TabNavigator _consultantGroupSettingsTabNavigator;
        private readonly AdminConsultantGroupsAcres_View_TabNavigator _adminConsultantGroupsAcresViewTabNavigator;

        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection;
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(AdminConsultantGroupManagementWPF);
        }

        public string SearchString
        {
            get { return this._searchString; }
            set
            {
                this._searchString = value;
                this.RaisePropertyChanged("SearchString");
            }
        }

        public BindingList<AdminConsultantGroupManagement_ConsultantGroupList_ViewModel> ConsultantGroups
        {
            get { return _ConsultantGroups; }
            set
            {
                this._ConsultantGroups = value;
            }
        }

        public string NoConsultantGroupsFoundText
        {
            get { return this._noConsultantGroupsFoundText; }
            set
            {
                this._noConsultantGroupsFoundText = value;
                this.RaisePropertyChanged("NoConsultantGroupsFoundText");
            }
        }

        /// <summary>
        /// All collaborators come from dependency injection; the App itself is supplied later
        /// through SetApp.
        /// </summary>
        public AdminConsultantGroupManagement_ViewModel(ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            AdminConsultantGroupsAcres_View_TabNavigator adminConsultantGroupsAcresViewTabNavigator,
            ConsultantGroupSettings_TabNavigator consultantGroupSettingsTabNavigator,
            IServiceProvider serviceProvider)
        {
            this._serviceProvider = serviceProvider;
            _consultantGroupSettingsTabNavigator = consultantGroupSettingsTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;

            _adminConsultantGroupsAcresViewTabNavigator = adminConsultantGroupsAcresViewTabNavigator;


            this.HeaderText = "Consultant Group Management";
        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;

            this.LoadData();
        }

        public void LoadData()
        {
            // Empties the list at once, so a first request that fails or returns errors leaves it
            // empty. A later search through SearchCommand that fails keeps the previous rows.
            ClearConsultantGroups();
            this.SearchButtonPressed();
        }

        private void ClearConsultantGroups()
        {
            ConsultantGroups.Clear();
        }

        public async Task GetConsultantGroups(string searchString)
        {
            // A null result, or one with Errors set, returns without touching the list or the
            // text.
            ConsultantGroupManagementGetConsultantGroupsResultDTO result = await ConsultantGroupManagementGetConsultantGroupsRequest.ConsultantGroupManagementGetConsultantGroups(_serverConnection, searchString);
            if (result == null)
            {
                return;
            }

            if (result.Errors == true)
            {
                return;
            }

            this.ConsultantGroups.Clear();
            this.NoConsultantGroupsFoundText = "No Consultant Groups Found....";

            var consultantGroupsList = new List<AdminConsultantGroupManagement_ConsultantGroupList_ViewModel>();
            foreach (var serverCompany in result.Companies)
            {
                var consultantGroup = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroupList_ViewModel>();
                // Each row receives this view's TabbedView, then the device user, company ID and
                // company name, before it is collected.
                consultantGroup.TabbedView = this.TabbedView;

                consultantGroup.SetCompany(_clientDeviceUser, serverCompany.CompanyID, serverCompany.CompanyName);
                consultantGroupsList.Add(consultantGroup);
            }
            // List.Sort uses the row view model's default comparison, so the rows must be
            // comparable or Sort throws InvalidOperationException. Rows are added only after
            // sorting, so the bound list is filled in order.
            consultantGroupsList.Sort();

            foreach (var consultantGroup in consultantGroupsList)
            {
                this.ConsultantGroups.Add(consultantGroup);
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                // A new command object is created on every read of this property.
                return new DelegateCommand(() =>
                {
                    this.SearchButtonPressed();
                });
            }
        }

        private void SearchButtonPressed()
        {
            // The task is not awaited, so this returns once the request is pending, and the list
            // fills when the response arrives.
            this.GetConsultantGroups(this.SearchString);
        }

        public ICommand AddConsultantGroupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (this.App == null)
                        return;

                    // The add dialog's view model is given the app and this view model before the
                    // window is shown without resizing.
                    var addConsultantGroup = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_AddConsultantGroup_ViewModel>();
                    addConsultantGroup.SetData(this.App, this);
                    this.App.DisplayWPFWindow(null, "Add New Consultant Group", ResizeMode.NoResize, new AdminConsultantGroupManagement_AddConsultantGroup_WPF(), addConsultantGroup);
                });
            }
        }

        public ICommand ConsultantGroupSettingsCommand
        {
            get
            {
                return new DelegateCommand(async () => {
                    if (this.App == null)
                        return;

                    await _consultantGroupSettingsTabNavigator.DisplayAdminConsultantGroupSettings(TabbedView);
                });
            }
        }

        public ICommand ConsultantGroupAcresCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (this.App == null)
                        return;

                    // Passes Guid.Empty and an empty name instead of a particular consultant
                    // group.
                    _adminConsultantGroupsAcresViewTabNavigator.Display_AdminConsultantGroupsAcres_View(this.TabbedView, Guid.Empty, "");
                });
            }
        }

        public override void Dispose()
        {
            // Clears the rows through the shared manager before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(_ConsultantGroups);
            base.Dispose();
        }
    }    
}
