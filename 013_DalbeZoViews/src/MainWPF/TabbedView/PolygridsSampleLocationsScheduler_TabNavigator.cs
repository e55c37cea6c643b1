/*
 * Opens the scheduler for polygrid sample locations, one tab per device. A tab with a matching key
 * is brought forward. Otherwise a view model resolved from the injected provider gets the tabbed
 * view and app and is added under the key.
 */
using DalbeZo;
using DalbeZo.Views.UserView.Polygrids;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class PolygridsSampleLocationsScheduler_TabNavigator {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;
    
        public PolygridsSampleLocationsScheduler_TabNavigator(
            IServiceProvider serviceProvider,
            ClientDeviceUser clientDeviceUser) {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayPolygridsSampleLocationsScheduler(
            TabbedView_ViewModel tabbedView) {

            // The key varies only by device, so repeated calls on one device reuse the same tab.
            var screenID = $"PolygridsSampleLocationsScheduler {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<PolygridsSampleLocationsScheduler_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
