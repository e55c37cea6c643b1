/*
 * Opens the admin invoicing overview as a tab, or focuses it if a tab with the same key already
 * exists. The key includes the current client device ID, so repeated calls reuse one tab. A new
 * view model is resolved from the service provider, given the tabbed view and its app, and then
 * added under that key.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview
{
    [SRDISingleton]
    public class AdminInvoicingOverview_TabNavigator
    {
        IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminInvoicingOverview_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;

        }

        public void DisplayAdminInvoicingOverview(TabbedView_ViewModel tabbedView)
        {
            var screenType = $"AdminInvoicingOverview {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenType))
            {
                tabbedView.FocusTab(screenType);
            }
            else
            {
                // GetRequiredService throws if the view model type is not registered with the
                // provider.
                var viewModel = _serviceProvider.GetRequiredService<AdminInvoicingOverview_ViewModel>();
                viewModel.TabbedView = tabbedView;

                viewModel.SetApp(tabbedView.App);
                tabbedView.AddDocument(viewModel, screenType);
            }
        }
    }
}
