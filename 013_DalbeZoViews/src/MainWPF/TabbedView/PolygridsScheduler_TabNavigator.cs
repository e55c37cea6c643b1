/*
 * Opens the polygrids scheduler as one tab per device. An existing tab under the device key is
 * focused. Otherwise a view model from the injected provider is given the tabbed view and app and
 * then added.
 */
using DalbeZo;
using DalbeZo.Views.UserView.Polygrids;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class PolygridsScheduler_TabNavigator {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;
    
        public PolygridsScheduler_TabNavigator(
            IServiceProvider serviceProvider,
            ClientDeviceUser clientDeviceUser) {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayPolygridsScheduler(
            TabbedView_ViewModel tabbedView) {

            // Only the device ID varies this key, so the screen cannot open twice on one device.
            var screenID = $"PolygridsScheduler {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<PolygridsScheduler_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);
        }

    }
}
