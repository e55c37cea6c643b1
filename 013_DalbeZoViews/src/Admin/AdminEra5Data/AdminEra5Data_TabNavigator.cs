/*
 * Opens the ERA5 data tab inside a tabbed view, or focuses the existing tab if one is already open
 * for the same client device.
 */
using System;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Admin.AdminEra5Data
{
    [CropRecordsPCL.SRDISingleton]
    public class AdminEra5Data_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminEra5Data_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminEra5Data(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser)
        {
            // There is one tab per client device ID, and this key is how an existing tab is found
            // again.
            var key = $"AdminEra5Data {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(key))
            {
                tabbedView.FocusTab(key);
                return;
            }

            // Each call builds a fresh view model. TabbedView is set before SetApp, which starts
            // loading farms, and the tab is added only after that.
            var viewModel = _serviceProvider.GetRequiredService<AdminEra5Data_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, key);
        }
    }
}
