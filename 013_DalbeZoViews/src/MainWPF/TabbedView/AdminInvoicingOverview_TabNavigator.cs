/*
 * Opens or focuses the invoicing-overview tab in a TabbedView_ViewModel, resolving and
 * initialising a new view model through SetApp only when no tab with its key is open.
 */
using DalbeZo.Views.UserView.AdminInvoicingOverview;
using CropRecordsClientDB;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class AdminInvoicingOverview_TabNavigator
    {
        ViewModel_Factory<AdminInvoicingOverview_ViewModel> _adminInvoicingOverviewFactory;
        ClientDeviceUser _clientDeviceUser;

        public AdminInvoicingOverview_TabNavigator(
            ViewModel_Factory<AdminInvoicingOverview_ViewModel> viewModelFactory,
            ClientDeviceUser clientDeviceUser
            )
        {
            _adminInvoicingOverviewFactory = viewModelFactory;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminInvoicingOverview(TabbedView_ViewModel tabbedView)
        {
            // The key holds only the client device ID, so repeated calls on one device bring back
            // the same tab rather than adding another.
            var screenKey = $"AdminInvoicingOverview {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenKey))
            {
                tabbedView.FocusTab(screenKey);
            }
            else
            {
                AdminInvoicingOverview_ViewModel viewModel = _adminInvoicingOverviewFactory.GetViewModel();
                viewModel.TabbedView = tabbedView;
                viewModel.SetApp(tabbedView.App);
                tabbedView.AddDocument(viewModel, screenKey);
            }
        }
    }
}
