/*
 * Backs the company settings menu. It holds one tab navigator per settings screen, decides which
 * menu entries to show for the client device user's company, and turns each menu choice into a
 * command that opens the matching tab in TabbedView. The constructor stores the navigators and
 * reads three admin flags from the user's settings. SetApp must then run on the UI thread: it
 * loads the company, sets the header and visibility flags, and starts a background fetch of the
 * company's certifications whose result is applied back on the UI thread. A small code-behind
 * class for a separate settings view opens and closes a help popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using System.Threading.Tasks;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing;
using AdminConsultantInvoicing_TabNavigator = DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing.AdminConsultantInvoicing_TabNavigator;
using DalbeZo.Views.SWATMaps.SWATMapsBuilder;
using System.Windows.Input;
using DalbeZo.Views.Admin.SoilTests.CustomFormatCreator;

namespace DalbeZo.Views.UserView.CompanySettings
{
    /// <summary>
    /// Menu view model. Its visibility flags start false, so every optional entry stays hidden
    /// until SetApp or the constructor turns it on.
    /// </summary>
    [SRDITransient]
    public class CompanySettingsMenu_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Each navigator opens one settings tab. All of them are given once through the
        /// constructor and never reassigned, so the commands below always reach the same instances.
        /// </summary>
        readonly CompanyAandLView_TabNavigator _companyAandLViewTabNavigator;
        readonly CompanyAddressesView_View_TabNavigator _companyAddressesViewViewTabNavigator;
        readonly CompanyAffiliatesView_TabNavigator _companyAffiliatesViewTabNavigator;
        readonly CompanyEldafenView_TabNavigator _companyEldafenViewTabNavigator;
        readonly CompanyCropHealthsView_TabNavigator _companyCropHealthsViewTabNavigator;
        readonly CompanyGrowerGroupsView_TabNavigator _companyGrowerGroupsViewTabNavigator;
        readonly CompanyMappingPriceLists_View_TabNavigator _companyMappingPriceListsViewTabNavigator;
        readonly CompanyUsersView_TabNavigator _companyUsersViewTabNavigator;
        readonly EditProductMixes_View_TabNavigator _editProductMixesViewTabNavigator;
        readonly GrowerInvoicingViewView_TabNavigator _growerInvoicingViewViewTabNavigator;
        readonly SWATMapsBuilderDefaultAssignment_TabNavigator _swatMapsBuilderDefaultAssignmentTabNavigator;
        readonly SalesRegionsView_TabNavigator _salesRegionsViewTabNavigator;
        readonly AdminConsultantInvoicing_TabNavigator _adminConsultantInvoicingTabNavigator;
        readonly PolygridsScheduler_TabNavigator _polygridsSchedulerTabNavigator;
        readonly PolygridsSampleLocationsScheduler_TabNavigator _polygridsSampleLocationsSchedulerTabNavigator;
        readonly CompanyCertificationsView_TabNavigator _companyCertificationsViewTabNavigator;
        readonly CompanyJohnDeereSettingsView_TabNavigator _companyJohnDeereSettingsViewTabNavigator;
        readonly CompanyClimateFieldViewSettingsView_TabNavigator _companyClimateFieldViewSettingsViewTabNavigator;
        readonly CompanyGeoprospectorSettingsView_TabNavigator _companyGeoprospectorSettingsViewTabNavigator;

        /// <summary>
        /// User given at construction. The constructor reads its admin settings, and SetApp reads
        /// its Contact to find the company.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Null until SetApp runs. Any command that reads _company.CompanyID or
        /// _company.CompanyName before then throws a NullReferenceException.
        /// </summary>
        private Company _company;
        private MELLAREXServerConnection _serverConnection;

        readonly CompanySettingsView_TabNavigator _companySettingsViewTabNavigator;
        readonly SoilTestCustomFormatCreator_TabNavigator _soilTestCustomFormatCreatorTabNavigator;
        readonly FieldMapViewer_TabNavigator _fieldMapViewerTabNavigator;

        /// <summary>
        /// Starts empty. HeaderText is only built once the CompanyName setter runs in SetApp.
        /// </summary>
        private string _companyName = "";

        /// <summary>
        /// Visibility flags for menu entries. They change only through their properties, so each
        /// change raises a notification.
        /// </summary>
        private bool _isConsultantGroup = false;
        private bool _showCertifications = false;
        private bool _showJohnDeereSettings = false;
        private bool _showClimateFieldViewSettings = false;
        private bool _showCombyneSettings = false;
        private bool _showEldafenSettings = false;
        private bool _showAandLSettings = false;
        private bool _showGeoprospectorsSettings = false;
        private bool _showDefaultMapBuilder = false;
        private bool _showInvoices = false;

        /// <summary>
        /// Set once in the constructor from the user's settings and not refreshed by SetApp.
        /// </summary>
        private bool _isPolygridsAdmin = false;
        private bool _isSoilTestFormatAdmin = false;
        private bool _isFieldMapViewerAdmin = false;

        /// <summary>
        /// The parameter order differs from the field order, but each parameter is only stored in
        /// its matching field, so the order matters only to the caller.
        /// </summary>
        public CompanySettingsMenu_View_ViewModel(AdminConsultantInvoicing_TabNavigator adminConsultantInvoicingTabNavigator, PolygridsScheduler_TabNavigator polygridsSchedulerTabNavigator, PolygridsSampleLocationsScheduler_TabNavigator polygridsSampleLocationsSchedulerTabNavigator, SoilTestCustomFormatCreator_TabNavigator soilTestCustomFormatCreatorTabNavigator, FieldMapViewer_TabNavigator fieldMapViewerTabNavigator, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, CompanySettingsView_TabNavigator companySettingsViewTabNavigator, CompanyCertificationsView_TabNavigator companyCertificationsViewTabNavigator, CompanyJohnDeereSettingsView_TabNavigator companyJohnDeereSettingsViewTabNavigator, CompanyClimateFieldViewSettingsView_TabNavigator companyClimateFieldViewSettingsViewTabNavigator, CompanyGeoprospectorSettingsView_TabNavigator companyGeoprospectorSettingsViewTabNavigator, CompanyAandLView_TabNavigator companyAandLViewTabNavigator, CompanyAddressesView_View_TabNavigator companyAddressesViewViewTabNavigator, CompanyAffiliatesView_TabNavigator companyAffiliatesViewTabNavigator, CompanyEldafenView_TabNavigator companyEldafenViewTabNavigator, CompanyCropHealthsView_TabNavigator companyCropHealthsViewTabNavigator, CompanyGrowerGroupsView_TabNavigator companyGrowerGroupsViewTabNavigator, CompanyMappingPriceLists_View_TabNavigator companyMappingPriceListsViewTabNavigator, CompanyUsersView_TabNavigator companyUsersViewTabNavigator, EditProductMixes_View_TabNavigator editProductMixesViewTabNavigator, GrowerInvoicingViewView_TabNavigator growerInvoicingViewViewTabNavigator, SWATMapsBuilderDefaultAssignment_TabNavigator swatMapsBuilderDefaultAssignmentTabNavigator, SalesRegionsView_TabNavigator salesRegionsViewTabNavigator)
        {
            _companyAandLViewTabNavigator = companyAandLViewTabNavigator;
            _companyAddressesViewViewTabNavigator = companyAddressesViewViewTabNavigator;
            _companyAffiliatesViewTabNavigator = companyAffiliatesViewTabNavigator;
            _companyEldafenViewTabNavigator = companyEldafenViewTabNavigator;
            _companyCropHealthsViewTabNavigator = companyCropHealthsViewTabNavigator;
            _companyGrowerGroupsViewTabNavigator = companyGrowerGroupsViewTabNavigator;
            _companyMappingPriceListsViewTabNavigator = companyMappingPriceListsViewTabNavigator;
            _companyUsersViewTabNavigator = companyUsersViewTabNavigator;
            _editProductMixesViewTabNavigator = editProductMixesViewTabNavigator;
            _growerInvoicingViewViewTabNavigator = growerInvoicingViewViewTabNavigator;
            _swatMapsBuilderDefaultAssignmentTabNavigator = swatMapsBuilderDefaultAssignmentTabNavigator;
            _salesRegionsViewTabNavigator = salesRegionsViewTabNavigator;
            _adminConsultantInvoicingTabNavigator = adminConsultantInvoicingTabNavigator;
            _polygridsSchedulerTabNavigator = polygridsSchedulerTabNavigator;
            _polygridsSampleLocationsSchedulerTabNavigator = polygridsSampleLocationsSchedulerTabNavigator;
            _soilTestCustomFormatCreatorTabNavigator = soilTestCustomFormatCreatorTabNavigator;
            _fieldMapViewerTabNavigator = fieldMapViewerTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _companySettingsViewTabNavigator = companySettingsViewTabNavigator;

            _companyCertificationsViewTabNavigator = companyCertificationsViewTabNavigator;
            _companyJohnDeereSettingsViewTabNavigator = companyJohnDeereSettingsViewTabNavigator;
            _companyClimateFieldViewSettingsViewTabNavigator = companyClimateFieldViewSettingsViewTabNavigator;
            _companyGeoprospectorSettingsViewTabNavigator = companyGeoprospectorSettingsViewTabNavigator;

            // These three flags depend only on the constructor's user, not on the company loaded
            // later. They hold from the moment the view model exists.
            IsPolygridsAdmin = ClientDeviceUserSettings_Manager.IsPolygridsAdmin(clientDeviceUser);
            IsSoilTestFormatAdmin = ClientDeviceUserSettings_Manager.IsSoilTestFormatAdmin(clientDeviceUser);
            IsFieldMapViewerAdmin = ClientDeviceUserSettings_Manager.IsFieldMapViewerAdmin(clientDeviceUser);
        }

        /// <summary>
        /// Changing the name also rewrites HeaderText. For example, a name of "North Farms" gives
        /// the header "Company Settings - North Farms".
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                OnPropertyChanged("CompanyName");
                // Reads back through the getter, so the header always matches the value just
                // stored.
                HeaderText = "Company Settings - " + CompanyName;
            }
        }

        /// <summary>
        /// True only when the company type equals "Consultant Group" exactly (ordinal,
        /// case-sensitive comparison). Only then does SetApp fetch certifications.
        /// </summary>
        public bool IsConsultantGroup
        {
            get => _isConsultantGroup;
            set
            {
                _isConsultantGroup = value;
                OnPropertyChanged("IsConsultantGroup");
            }
        }

        /// <summary>
        /// Set from the certification continuation on the UI thread, possibly some time after
        /// SetApp has returned.
        /// </summary>
        public bool ShowCertifications
        {
            get => _showCertifications;
            set
            {
                _showCertifications = value;
                RaisePropertyChanged("ShowCertifications");
            }
        }

        public bool ShowJohnDeereSettings
        {
            get => _showJohnDeereSettings;
            set
            {
                _showJohnDeereSettings = value;
                OnPropertyChanged("ShowJohnDeereSettings");
            }
        }

        public bool ShowClimateFieldViewSettings
        {
            get => _showClimateFieldViewSettings;
            set
            {
                _showClimateFieldViewSettings = value;
                OnPropertyChanged("ShowClimateFieldViewSettings");
            }
        }

        public bool ShowCombyneSettings
        {
            get => _showCombyneSettings;
            set
            {
                _showCombyneSettings = value;
                OnPropertyChanged("ShowCombyneSettings");
            }
        }

        public bool ShowEldafenSettings
        {
            get => _showEldafenSettings;
            set
            {
                _showEldafenSettings = value;
                OnPropertyChanged("ShowEldafenSettings");
            }
        }

        public bool ShowAandLSettings
        {
            get => _showAandLSettings;
            set
            {
                _showAandLSettings = value;
                OnPropertyChanged("ShowAandLSettings");
            }
        }

        public bool ShowGeoprospectorsSettings
        {
            get => _showGeoprospectorsSettings;
            set
            {
                _showGeoprospectorsSettings = value;
                OnPropertyChanged("ShowGeoprospectorsSettings");
            }
        }

        public bool ShowDefaultMapBuilder
        {
            get => _showDefaultMapBuilder;
            set
            {
                _showDefaultMapBuilder = value;
                OnPropertyChanged("ShowDefaultMapBuilder");
            }
        }

        /// <summary>
        /// Follows the debug flag from GlobalFlags and does not depend on the company.
        /// </summary>
        public bool ShowInvoices
        {
            get => _showInvoices;
            set
            {
                _showInvoices = value;
                RaisePropertyChanged("ShowInvoices");
                OnPropertyChanged("ShowInvoices");
            }
        }

        /// <summary>
        /// Raises a notification whenever it is assigned, even if the value is unchanged.
        /// </summary>
        public bool IsPolygridsAdmin
        {
            get => _isPolygridsAdmin;
            set
            {
                _isPolygridsAdmin = value;
                RaisePropertyChanged("IsPolygridsAdmin");
            }
        }

        public bool IsSoilTestFormatAdmin
        {
            get => _isSoilTestFormatAdmin;
            set
            {
                _isSoilTestFormatAdmin = value;
                RaisePropertyChanged("IsSoilTestFormatAdmin");
            }
        }

        public bool IsFieldMapViewerAdmin
        {
            get => _isFieldMapViewerAdmin;
            set
            {
                _isFieldMapViewerAdmin = value;
                RaisePropertyChanged("IsFieldMapViewerAdmin");
            }
        }

        /// <summary>
        /// Tells the base class which WPF view type pairs with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(CompanySettingsMenu_View);
        }

        /// <summary>
        /// Must run before SubscribeEvents, which reads App.crNotificationSource, and before any
        /// command that uses _company. It must also run on a thread with a synchronization context:
        /// TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException when
        /// there is none.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            // Walks from the user to their Contact and on to the Contact's Company. A null at
            // either step throws here, before any flag is set.
            Contact thisUser = _clientDeviceUser.Contact;
            _company = thisUser.Company;
            CompanyName = _company.CompanyName;
            IsConsultantGroup = _company.CompanyType == "Consultant Group";
            
            // Non-consultant companies skip the request, so ShowCertifications keeps its current
            // value, false on first use.
            if (IsConsultantGroup)
            {
                // The request result is captured in this local. The continuation reads it after
                // the task ends, so it needs no return value from the task.
                GetCompanyCertificationsResultDTO? getCompanyCertificationsResult = null;
                // The request runs on the thread pool, so SetApp returns without waiting for it.
                // The flags below are set before the certification result arrives.
                Task.Run(async () =>
                {
                    getCompanyCertificationsResult = await GetCompanyCertificationsRequest.GetCompanyCertifications(_serverConnection, _company.CompanyID);
                }).ContinueWith(t =>
                {
                    // ContinueWith runs even when the task faulted. A thrown request leaves the
                    // local null, and this check ends the continuation quietly.
                    if (getCompanyCertificationsResult == null)
                    {
                        return;
                    }

                    if (getCompanyCertificationsResult.Errors)
                    {
                        return;
                    }

                    // Each SWAT entry overwrites ShowCertifications, so the last one decides. With
                    // [SWAT/Authorized Certifier, SWAT/Other] the tab ends hidden. With no SWAT
                    // entry the flag keeps its prior value.
                    foreach (var certification in getCompanyCertificationsResult.CompanyCertifications)
                    {
                        if (certification.CertificationType == "SWAT")
                        {
                            // Only Show Certifications Tab for Consultant Group Companies and if Consulant Group has:
                            // Certification Category is: "Authorized Certifier"
                            ShowCertifications = certification.CertificationCategory == "Authorized Certifier";
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            // these show for all Client Device Users
            ShowJohnDeereSettings = true;
            // Set on every SetApp call, with no check of company type or user settings.
            ShowClimateFieldViewSettings = true;
            ShowCombyneSettings = true;
            ShowEldafenSettings = true;
            ShowAandLSettings = true;
            ShowGeoprospectorsSettings = true;

            // Only ever switches the entry on. When the user setting is off, the property keeps
            // its current value, false on first use.
            if (_clientDeviceUser.SwatMapBuilderEnabled)
            {
                ShowDefaultMapBuilder = true;
            }

            // The invoices entry follows the debug flag only.
            ShowInvoices = GlobalFlags.IsDebug();
        }

        /// <summary>
        /// The SubscribedToEvents check keeps the handler from being added a second time while it
        /// is marked as subscribed. WeakEventManager holds the listener weakly, so the notification
        /// source does not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Company_EventArgs>.AddHandler(App.crNotificationSource, "Company_Event", On_Company_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removal must use the same source, event name and handler as SubscribeEvents, so App must
        /// still be the one set in SetApp.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Company_EventArgs>.RemoveHandler(App.crNotificationSource, "Company_Event", On_Company_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_Company_Event(object Source, Company_EventArgs args)
        {
        }

        /// <summary>
        /// Each read of a command property builds a new DelegateCommand. This is the only command
        /// whose navigator call is awaited.
        /// </summary>
        public ICommand GeneralSettingsCommand => new DelegateCommand(async () =>
        {
            // With no tabbed view there is nowhere to open the tab, so the command does nothing.
            if (TabbedView == null) return;
            await _companySettingsViewTabNavigator.DisplayCompanySettingsView(TabbedView, _company);
        });
        /// <summary>
        /// Passes TabbedView and the company straight to the navigator.
        /// </summary>
        public ICommand CompanyAffiliatesCommand => new DelegateCommand(() =>
        {
            _companyAffiliatesViewTabNavigator.DisplayCompanyAffiliatesView(TabbedView, _company);
        });
        public ICommand CompanyCropHealthsCommand => new DelegateCommand(() =>
        {
            _companyCropHealthsViewTabNavigator.DisplayCompanyCropHealthsView(TabbedView, _company);
        });
        /// <summary>
        /// The navigator gets the whole company, just as in most commands below, so the new tab
        /// works on the company loaded in SetApp.
        /// </summary>
        public ICommand ProductMixesCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _editProductMixesViewTabNavigator.Display_EditProductMixes_View(TabbedView, _company);
        });
        public ICommand GrowerGroupsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyGrowerGroupsViewTabNavigator.DisplayCompanyGrowerGroupsView(TabbedView, _company);
        });
        public ICommand SalesRegionsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _salesRegionsViewTabNavigator.DisplaySalesRegionsView(TabbedView, _company);
        });
        public ICommand AddressesCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyAddressesViewViewTabNavigator.DisplayCompanyAddressesView(TabbedView, _company);
        });
        public ICommand CertificationsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyCertificationsViewTabNavigator.DisplayCompanyCertificationsView(TabbedView, _company);
        });
        public ICommand JohnDeereSettingsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyJohnDeereSettingsViewTabNavigator.DisplayCompanyJohnDeereSettingsView(TabbedView, _company);
        });
        public ICommand EldafenSettingsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyEldafenViewTabNavigator.DisplayCompanyEldafenView(TabbedView, _company);
        });
        public ICommand AandLSettingsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyAandLViewTabNavigator.DisplayCompanyAandLView(TabbedView, _company);
        });
        public ICommand GeoprospectorsSettingsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyGeoprospectorSettingsViewTabNavigator.DisplayCompanyGeoprospectorsSettingsView(TabbedView, _company);
        });
        public ICommand UsersCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyUsersViewTabNavigator.DisplayCompanyUsersView(TabbedView, _company);
        });
        public ICommand ClimateFieldViewSettingsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyClimateFieldViewSettingsViewTabNavigator.DisplayCompanyClimateFieldViewSettingsView(TabbedView, _company);
        });
        public ICommand MappingPriceListsCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _companyMappingPriceListsViewTabNavigator.DisplayCompanyMappingPriceLists(TabbedView, _company);
        });
        public ICommand InvoicesCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _growerInvoicingViewViewTabNavigator.DisplayGrowerInvoicingView(TabbedView, _company);
        });
        /// <summary>
        /// This navigator takes only the company ID, not the Company object.
        /// </summary>
        public ICommand DefaultMapBuilderCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _swatMapsBuilderDefaultAssignmentTabNavigator.DisplaySwatMapsBuilderDefaultAssignment(TabbedView, _company.CompanyID);
        });

        /// <summary>
        /// Passes the company's ID, name and acres unit as separate values rather than the Company
        /// object.
        /// </summary>
        public ICommand ConsultantInvoicingCommand => new DelegateCommand(() =>
        {
            if (TabbedView == null) return;
            _adminConsultantInvoicingTabNavigator.DisplayAdminConsultantInvoicing(TabbedView, _company.CompanyID, _company.CompanyName, _company.AcresUnit);
        });

        /// <summary>
        /// Takes only TabbedView, not the company. The command itself does not check
        /// IsPolygridsAdmin.
        /// </summary>
        public ICommand PolygridsSchedulerCommand => new DelegateCommand(() =>
        {
            _polygridsSchedulerTabNavigator.DisplayPolygridsScheduler(TabbedView);
        });

        /// <summary>
        /// Like the scheduler command, it passes no company and does not check the admin flag
        /// itself.
        /// </summary>
        public ICommand PolygridsSampleLocationsSchedulerCommand => new DelegateCommand(() =>
        {
            _polygridsSampleLocationsSchedulerTabNavigator.DisplayPolygridsSampleLocationsScheduler(TabbedView);
        });

        /// <summary>
        /// Does not check IsSoilTestFormatAdmin itself, and passes only TabbedView.
        /// </summary>
        public ICommand SoilTestCustomFormatCreatorCommand => new DelegateCommand(() =>
        {
            _soilTestCustomFormatCreatorTabNavigator.DisplaySoilTestCustomFormatCreator(TabbedView);
        });

        /// <summary>
        /// Does not check IsFieldMapViewerAdmin itself, and passes only TabbedView.
        /// </summary>
        public ICommand FieldMapViewerCommand => new DelegateCommand(() =>
        {
            _fieldMapViewerTabNavigator.DisplayFieldMapViewer(TabbedView);
        });
    }

    public partial class CompanySettingsView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML part of this partial class. It must run first so that
        /// depthsHelpPopup exists before either click handler uses it.
        /// </summary>
        public CompanySettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the depths help popup. A second click while it is open leaves it open.
        /// </summary>
        private void DepthsHelpButton_Click(object sender, RoutedEventArgs e)
        {
            depthsHelpPopup.IsOpen = true;
        }

        /// <summary>
        /// Closes the popup. Nothing happens if it is already closed.
        /// </summary>
        private void DepthsHelpCloseButton_Click(object sender, RoutedEventArgs e)
        {
            depthsHelpPopup.IsOpen = false;
        }
    }
}
