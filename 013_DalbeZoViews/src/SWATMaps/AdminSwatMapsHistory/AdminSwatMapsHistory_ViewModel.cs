/*
 * Fetches the swat maps generation histories for the company of the device user's contact and
 * shows them as a bindable list of row view models. SetApp stores the app and starts the fetch.
 * The request runs on a pool thread, and a continuation on the caller's synchronization context
 * clears and refills the list. Dispose clears the list again.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsHistory
{
    [SRDITransient]
    public class AdminSwatMapsHistory_ViewModel : ViewModelBase
    {
        #region Init
        private readonly AdminUserManagement_TabNavigator _adminUserManagementTabNavigator;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;

        public BindingList<AdminSwatMapsHistory_Row_ViewModel> Histories { get; set; } = new();
        public AdminSwatMapsHistory_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, AdminUserManagement_TabNavigator adminUserManagementTabNavigator)
        {
            this._adminUserManagementTabNavigator = adminUserManagementTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            HeaderText = "SwatMaps History";

        }
        /// <summary>
        /// App is stored first because the fetch continuation passes it to each row.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            GetSwatMapsHistory();
        }
        #endregion

        public override Type WPFViewType() => typeof(AdminSwatMapsHistory_View);


        #region GetSwatMapsHistory from Server
        /// <summary>
        /// Must be called on a thread with a synchronization context, because the continuation is
        /// scheduled with FromCurrentSynchronizationContext. The method returns before any rows
        /// arrive.
        /// </summary>
        public void GetSwatMapsHistory()
        {
            SwatMapsGenerationGetHistories2ResultDTO result = null;

            Task.Run(async () =>
            {
                // The company id is read inside the pool-thread lambda. If the contact or company
                // is missing, the throw happens there, which leaves result null and the list
                // unchanged.
                result = await SwatMapsGenerationGetHistories2Request.SwatMapsGenerationGetHistories2(

                    _serverConnection,
                    _clientDeviceUser.Contact.Company.CompanyID
                    );
            }).ContinueWith(t =>
            {
                // A request that threw, or a result with Errors set, ends here and the existing
                // rows are kept.
                if (result == null) return;
                if (result.Errors) return;

                // Update UI
                ViewModelBase_Manager.ClearBindingList<AdminSwatMapsHistory_Row_ViewModel>(Histories);
                
                foreach (var history in result.Histories)
                {
                    AdminSwatMapsHistory_Row_ViewModel row = new();
                    row.SetApp (App, _clientDeviceUser, history);

                    Histories.Add(row);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext())
            .ConfigureAwait(false);
        }
        #endregion

        public ICommand SystemUsersCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<AdminSwatMapsHistory_Row_ViewModel>(Histories);
            base.Dispose();
        }

    }
}
