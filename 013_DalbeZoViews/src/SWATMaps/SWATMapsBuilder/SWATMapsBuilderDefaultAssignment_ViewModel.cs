/*
 * Lists companies with each one's default map-builder contact, along with the builder users that
 * can be chosen. SetApp stores the app and turns on single-company mode when a non-empty company
 * ID is given. It then starts two server requests without awaiting them: one fills SwatMapBuilders
 * and the other builds the Companies rows. Each request's continuation is scheduled on the
 * synchronization context captured when ContinueWith is called, so the bound lists are replaced on
 * that thread. Each change to CompanySearchText is passed to every row's Filter.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    [SRDITransient]
    public class SWATMapsBuilderDefaultAssignment_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        private BindingList<SWATMapsBuilderDefaultAssignment_Row_ViewModel> _companies;
        private BindingList<UnLinkedComboBoxTextAndIDViewModel> _swatMapBuilders;
        private string _companySearchText;

        /// <summary>
        /// Public backing field for SingleCompanyView. Writing it directly bypasses the setter, so
        /// no change notification is raised.
        /// </summary>
        public bool singleCompanyView;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// This class only ever sets this to true, in SetApp, and only when a non-empty company ID
        /// is passed.
        /// </summary>
        public bool SingleCompanyView
        {
            get => singleCompanyView;
            set
            {
                singleCompanyView = value;
                RaisePropertyChanged("SingleCompanyView");
            }
        }
        /// <summary>
        /// Every assignment, including the empty string set by ClearLoginSearchTextCommand, reruns
        /// FilterCompanies over the rows currently loaded.
        /// </summary>
        public string CompanySearchText
        {
            get => _companySearchText;
            set
            {
                _companySearchText = value;
                RaisePropertyChanged("CompanySearchText");
                FilterCompanies();
            }
        }
        /// <summary>
        /// The load continuation replaces this list as a whole instead of filling it in place, so a
        /// binding receives a single change notification per load.
        /// </summary>
        public BindingList<SWATMapsBuilderDefaultAssignment_Row_ViewModel> Companies
        {
            get => _companies;
            set
            {
                _companies = value;
                RaisePropertyChanged("Companies");
            }
        }
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> SwatMapBuilders
        {
            get => _swatMapBuilders;
            set
            {
                _swatMapBuilders = value;
                RaisePropertyChanged("SwatMapBuilders");
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="clientDeviceUser"></param>
        /// <param name="serverConnection"></param>
        /// <param name="serviceProvider"></param>
        public SWATMapsBuilderDefaultAssignment_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
        {
            // The constructor only stores its dependencies. Nothing is requested from the server
            // until SetApp runs.
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            HeaderText = "SWATMaps Builder Default Assignment";
        }

        /// <summary>
        /// The default companyID is new Guid(), which equals Guid.Empty. Omitting the argument
        /// therefore leaves SingleCompanyView false and passes Guid.Empty on to the company
        /// request.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid companyID = new Guid())
        {
            App = app;

            if (companyID != Guid.Empty)
            {
                SingleCompanyView = true;
            }

            // Neither call is awaited. Each returns as soon as its request has started, so SetApp
            // finishes before any data arrives, and the two loads can complete in either order.
            GetSwatMapBuilders();
            GetCompaniesAndDefaultMapBuilders(companyID);
        }

        public override Type WPFViewType()
        {
            return typeof(SWATMapsBuilderDefaultAssignment_View);
        }

        /// <summary>
        /// Runs the request on the thread pool, then builds the rows in a continuation scheduled on
        /// the context captured here. The returned Task completes only after that continuation has
        /// finished.
        /// </summary>
        private async Task GetCompaniesAndDefaultMapBuilders(Guid companyID)
        {
            GetCompaniesAndDefaultMapBuildersResultDTO result = null;

            await Task.Run(async () =>
            {
                result = await GetCompaniesAndDefaultMapBuildersRequest.GetCompaniesAndDefaultMapBuilders(_serverConnection, companyID);
            }).ContinueWith(t =>
            {
                // The continuation runs whether or not the request succeeded, and t is never
                // inspected. result stays null if the request returned null or threw before
                // assigning it, and in that case the current Companies list is left as it is.
                if (result != null)
                {
                    // Empties the old list before a new list is built to replace it. The old list
                    // object is not reused afterwards.
                    ViewModelBase_Manager.ClearBindingList(Companies);

                    BindingList<SWATMapsBuilderDefaultAssignment_Row_ViewModel> companyList = new BindingList<SWATMapsBuilderDefaultAssignment_Row_ViewModel>();

                    foreach (Tuple<ServerSync_GetCompaniesAndDefaultMapBuilders_Company_V1, ServerSync_GetCompaniesAndDefaultMapBuilders_Contact_V1> tup in result.CompaniesAndDefaultMapBuilders)
                    {
                        // Each row is obtained from the service provider rather than constructed
                        // directly, so the container supplies its dependencies.
                        SWATMapsBuilderDefaultAssignment_Row_ViewModel row = _serviceProvider.GetRequiredService<SWATMapsBuilderDefaultAssignment_Row_ViewModel>();
                        row.CompanyID = tup.Item1.CompanyID;
                        row.CompanyName = tup.Item1.CompanyName;
                        // A null contact means the company has no default builder. The row then
                        // carries only the company ID and name.
                        if (tup.Item2 != null)
                        {
                            row.BuilderFirstName = tup.Item2.FirstName;
                            row.BuilderLastName = tup.Item2.LastName;
                            row.BuilderContactID = tup.Item2.ContactID;
                            // Looks the display name up in SwatMapBuilders, which
                            // GetSwatMapBuilders fills by a separate request. The builder's own name is
                            // shown if that list does not yet hold this ContactID.
                            row.BuilderDisplayName = SwatMapBuilders?.FirstOrDefault(x => x.ID == tup.Item2.ContactID)?.Text ?? $"{tup.Item2.FirstName} {tup.Item2.LastName}";
                        }

                        // SetupRow is called only after all the row's fields have been filled.
                        row.SetupRow();
                        companyList.Add(row);
                    }

                    // The filter is not reapplied to the new rows. Text typed before the load
                    // finished takes effect only after CompanySearchText changes again.
                    Companies = companyList;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// Clears the current builder list, then starts the request without awaiting it. The list
        /// is replaced later, on the captured context.
        /// </summary>
        private void GetSwatMapBuilders()
        {
            ViewModelBase_Manager.ClearBindingList(SwatMapBuilders);

            UserManagementGetSwatMapBuilderUsersResultDTO result = null;

            Task.Run(async () =>
            {
                result = await UserManagementGetSwatMapBuilderUsersRequest.UserManagementGetSwatMapBuilderUsers(_serverConnection);
            }).ContinueWith(t =>
            {
                // On a null result or when the Errors flag is set, nothing is replaced.
                // SwatMapBuilders keeps the cleared list, or stays null if nothing has loaded yet.
                if (result == null || result.Errors)
                {
                    return;
                }

                var list = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

                foreach (ServerSync_GetSwatMapBuilderUsers_Row_V1 row in result.SwatMapBuilders)
                {
                    // The text is built as first name, last name, username in parentheses, then
                    // company name. For example, "First Last (user) - Co". The item's ID is the
                    // ContactID that the company rows match against.
                    UnLinkedComboBoxTextAndIDViewModel vm = new UnLinkedComboBoxTextAndIDViewModel($"{row.ContactFirstName} {row.ContactLastName} ({row.Username}) - {row.CompanyName}", row.ContactID);
                    list.Add(vm);
                }

                SwatMapBuilders = list;
                RaisePropertyChanged("SwatMapBuilders");
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Passes the same search text to every row, and each row decides its own visibility from
        /// it.
        /// </summary>
        public void FilterCompanies()
        {
            // Companies is still null until the first load finishes, so typing before then does
            // nothing.
            if (Companies == null)
            {
                return;
            }

            foreach (SWATMapsBuilderDefaultAssignment_Row_ViewModel row in Companies)
            {
                row.Filter(CompanySearchText);
            }

        }
        /// <summary>
        /// Each read of this property creates a new DelegateCommand. Clearing goes through the
        /// CompanySearchText setter, so every row is refiltered with the empty string.
        /// </summary>
        public ICommand ClearLoginSearchTextCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    CompanySearchText = "";
                });
            }
        }

        /// <summary>
        /// Empties both lists before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(SwatMapBuilders);
            ViewModelBase_Manager.ClearBindingList(Companies);

            base.Dispose();
        }
    }


}
