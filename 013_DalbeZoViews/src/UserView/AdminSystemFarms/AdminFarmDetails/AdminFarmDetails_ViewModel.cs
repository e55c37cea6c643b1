/*
 * Admin detail tab for one farm. It shows the farm's fields, its primary service provider and
 * whether Sentinel imagery is enabled. SetApp stores the farm, sets the header and calls LoadData,
 * which starts two independent server requests. Each request finishes in a continuation on the
 * caller's synchronization context, so SetApp must run on the UI thread. The field rows and the
 * provider choices are rebuilt from the fields reply. Choosing a provider or toggling imagery
 * sends a request, and the displayed value changes only after the server reports success.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFarmDetails
{
    [SRDITransient]
    public class AdminFarmDetails_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;

        private readonly IServiceProvider _serviceProvider;

        private Guid _farmID = Guid.Empty;
        private string _farmName = "";
        public string FarmName { get { return _farmName; } set { _farmName = value ; RaisePropertyChanged("FarmName"); } }

        public BindingList<AdminFarmDetails_Field_ViewModel> Fields { get; set; } = new BindingList<AdminFarmDetails_Field_ViewModel>();

        private string _primaryServiceProvider = "";
        public string PrimaryServiceProvider { get { return _primaryServiceProvider; } set { _primaryServiceProvider = value; RaisePropertyChanged("PrimaryServiceProvider"); } }

        private Guid _primaryServiceProviderID = Guid.Empty;

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> ServiceProviders { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        public AdminFarmDetails_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;

            // This placeholder header stays only until SetApp replaces it with the farm name.
            HeaderText = "Farm Details";
        }

        public void SetApp(CropRecordsApp app, Guid farmID, string farmName)
        {
            App = app;

            _farmID = farmID;
            FarmName = farmName;
            HeaderText = FarmName;

            // LoadData runs after _farmID is set, because both requests read that field when they
            // start.
            LoadData();
        }

        public void LoadData()
        {
            // The two requests run concurrently, and either one may finish first. Neither depends
            // on the other.
            GetFields();
            GetSentinelImageryEnabled();
        }

        public void GetFields()
        {
            FarmAdminGetFieldsResultDTO fieldHistoryResult = null;

            // If the fetch throws or returns null, the continuation skips everything, and the
            // fields, provider name and choices keep their previous contents.
            Task.Run(async () =>
            {
                fieldHistoryResult = await FarmAdminGetFieds.FarmAdminGetFields(_srServerConnection, _farmID);
            }).ContinueWith((Task t) =>
            {
                if (fieldHistoryResult != null)
                {
                    _primaryServiceProviderID = fieldHistoryResult.PrimaryServiceProviderID;
                    PrimaryServiceProvider = fieldHistoryResult.PrimaryServiceProviderName;

                    // The rows are cleared before they are refilled, so a reload replaces them
                    // instead of duplicating them.
                    ViewModelBase_Manager.ClearBindingList(Fields);

                    foreach (FarmAdminGetFieldsResult_Field_DTO fieldDTO in fieldHistoryResult.Fields)
                    {
                        var fieldVM = _serviceProvider.GetRequiredService<AdminFarmDetails_Field_ViewModel>();
                        // Each row receives the same app, farm ID and farm name, which it later
                        // passes to the navigator when pressed.
                        fieldVM.SetApp(App, _farmID, _farmName, fieldDTO);
                        fieldVM.TabbedView = TabbedView;

                        Fields.Add(fieldVM);
                    }

                    // The list is sorted once, after every row has been added, rather than on each
                    // insert.
                    CropRecordsWPF.Helper.BindingListHelper.Sort(Fields);

                    ViewModelBase_Manager.ClearBindingList(ServiceProviders);
                    // The blank first choice carries Guid.Empty. Selecting it sends Guid.Empty as
                    // the provider ID in the set request.
                    ServiceProviders.Add(new UnLinkedComboBoxTextAndIDViewModel("", Guid.Empty));

                    foreach (FarmAdminGetFieldsResult_ServiceProvider_DTO serviceProviderDTO in fieldHistoryResult.ServiceProviders)
                    {
                        // Each choice pairs the company name that is shown with the company ID
                        // that is sent to the server.
                        var serviceProviderVm = new UnLinkedComboBoxTextAndIDViewModel(serviceProviderDTO.CompanyName, serviceProviderDTO.CompanyID);

                        ServiceProviders.Add(serviceProviderVm);
                    }
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public RelayCommand<ViewModelBaseWPF> ChoosePrimaryServiceProviderCommand
        {
            get
            {
                // The displayed name and ID change only after the server confirms the save, so a
                // failed save keeps the previous choice.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // A selected item of any other type is ignored, and no request is sent.
                    if (viewModelBase is UnLinkedComboBoxTextAndIDViewModel)
                    {
                        UnLinkedComboBoxTextAndIDViewModel serviceProviderVM = (viewModelBase as UnLinkedComboBoxTextAndIDViewModel);

                        bool updatePrimaryServiceProviderResult = false;

                        // This task is not awaited, so the command returns at once and the update
                        // arrives later through the continuation.
                        Task.Run(async () =>
                        {
                            updatePrimaryServiceProviderResult = await FarmAdminSetPrimaryServiceProviderRequest.FarmAdminSetPrimaryServiceProvider(_srServerConnection, _farmID, serviceProviderVM.ID);
                        }).ContinueWith((Task t) =>
                        {
                            if (!t.IsFaulted && updatePrimaryServiceProviderResult)
                            {
                                PrimaryServiceProvider = serviceProviderVM.Text;
                                _primaryServiceProviderID = serviceProviderVM.ID;
                            }
                        },
                        TaskScheduler.FromCurrentSynchronizationContext());
                    }
                });
            }
        }

        private bool _sentinelImageryEnabled = false;
        public bool SentinelImageryEnabled
        {
            get { return _sentinelImageryEnabled; }
            set
            {
                _sentinelImageryEnabled = value;
                RaisePropertyChanged(nameof(SentinelImageryEnabled));
                // The notice for the derived text is raised as well; without it, a label bound to
                // SentinelImageryEnabledText would keep showing the old word.
                RaisePropertyChanged(nameof(SentinelImageryEnabledText));
            }
        }

        /// <summary>
        /// For example, true gives "Enabled" and false gives "Disabled".
        /// </summary>
        public string SentinelImageryEnabledText => _sentinelImageryEnabled ? "Enabled" : "Disabled";

        private void GetSentinelImageryEnabled()
        {
            GetFarmSentinelImageryEnabledResultDTO sentinelResult = null;

            Task.Run(async () =>
            {
                sentinelResult = await GetFarmSentinelImageryEnabledRequest.GetFarmSentinelImageryEnabled(_srServerConnection, _farmID);
            }).ContinueWith((Task t) =>
            {
                // Until a reply arrives, or when none does, the value stays at its initial false
                // and the text shows "Disabled".
                if (sentinelResult != null)
                {
                    SentinelImageryEnabled = sentinelResult.Enabled;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public ICommand ToggleSentinelImageryCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The new state is the opposite of the state currently shown. If the display
                    // says disabled, the request asks for true.
                    bool newEnabled = !SentinelImageryEnabled;
                    bool success = false;

                    // If the request throws, success stays false and nothing changes. Awaiting the
                    // continuation does not rethrow, because the continuation itself completes
                    // normally.
                    await Task.Run(async () =>
                    {
                        success = await SetFarmSentinelImageryEnabledRequest.SetFarmSentinelImageryEnabled(_srServerConnection, _farmID, newEnabled);
                    }).ContinueWith((Task t) =>
                    {
                        if (success)
                        {
                            SentinelImageryEnabled = newEnabled;
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            }
        }

        public override void Dispose()
        {
            if (Fields != null)
            {
                // The rows are cleared from Fields before the base class disposes.
                ViewModelBase_Manager.ClearBindingList(Fields);
            }

            base.Dispose();
        }

        public override Type WPFViewType()
        {
            return typeof(AdminFarmDetails_View);
        }

        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();

            foreach(var childField in Fields)
            {
                // Rows that already exist are pointed at the current TabbedView, so
                // FieldPressedCommand opens field tabs in the new host.
                childField.TabbedView = TabbedView;
            }
        }
    }
}
