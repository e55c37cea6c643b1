/*
 * Lists the current client device user's field work orders as task rows. SetApp stores App and the
 * company, shows the contact's full name, sets the header and then builds one row per order. Each
 * row is resolved from the current user's service provider and filled by SetFieldWorkOrder.
 * RefreshChildTabbedViews copies this view's TabbedView into every row so that their view command
 * can open a tab.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.ComponentModel;
using System.Net.Http;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using NLog;
using NetTopologySuite.Utilities;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;


namespace DalbeZo.Views.Logistics
{
    [SRDITransient]
    public class LogisticsTasks_View_ViewModel : ViewModelBase
    {
        #region Designer Attributes
        private string _contactName = "";
        private Company _company;
        private DBInfo _dbinfo;
        private ClientDeviceUser _clientDeviceUser;
        #endregion Designer Attributes

        public BindingList<LogisticsTasks_View_Row_ViewModel> Jobs { get; set; } = new BindingList<LogisticsTasks_View_Row_ViewModel>();

        public override Type WPFViewType()
        {
            return typeof(LogisticsTasks_View);
        }
        #region Binding Views
        #endregion Binding Views
        #region Implement Properties
        public string ContactName
        {
            get { return _contactName; }
        }
        #endregion Implement Properties
        public LogisticsTasks_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
            // Each instance gets a new SourceScreen value.
            SourceScreen = Guid.NewGuid();
        }
        public void SetApp(CropRecordsApp app, Company company)
        {
            // The company must not be null, because its DBInfo is read here.
            this.App = app;
            _dbinfo = company.DBInfo;
            _company = company;

            var contact = _clientDeviceUser.Contact;
            _contactName = contact.FullName;
            RaisePropertyChanged("ContactName");

            base.HeaderText = "Tasks";
            // Jobs is not cleared before this call, so each SetApp call appends another full set
            // of rows.
            GetFieldWorkOrders();
        }
        private void GetFieldWorkOrders()
        {
            var fieldWorkOrders = ClientDeviceUserManager.FieldWorkOrders(_clientDeviceUser);
            foreach (var fieldWorkOrder in fieldWorkOrders)
            {
                // Rows are resolved from the current user's service provider, not from a provider
                // injected into this class.
                var view = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<LogisticsTasks_View_Row_ViewModel>();
                view.SetFieldWorkOrder(App, _clientDeviceUser, fieldWorkOrder);
                Jobs.Add(view);

            }
        }

        #region Event Handling

        public override void SubscribeEvents()
        {
            bool subscribed = SubscribedToEvents;
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            bool subscribed = SubscribedToEvents;
            base.UnsubscribeEvents();
        }
        #endregion Event Handling

        /// <summary>
        /// Only rows that already exist receive the TabbedView, so this must run again after new
        /// rows are added.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var item in Jobs)
            {
                item.TabbedView = TabbedView;
            }
        }
    }
}
